using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Math_Test : MonoBehaviour
{
	private int new_number = 9856;

	public virtual void Awake()
	{
		// Splits new_number into decimal digits by place value: 9856 gives 9, 8, 5, 6. It assumes
		// four digits; larger values leave num above 9.
		int num = new_number / 1000;
		int num2 = checked(new_number - num * 1000) / 100;
		int num3 = checked(new_number - (num * 1000 + num2 * 100)) / 10;
		int num4 = checked(new_number - (num * 1000 + num2 * 100 + num3 * 10));
		Debug.Log((object)RuntimeServices.op_Addition("NUMBER X1000: ", num));
		Debug.Log((object)RuntimeServices.op_Addition("NUMBER X100: ", num2));
		Debug.Log((object)RuntimeServices.op_Addition("NUMBER X10: ", num3));
		Debug.Log((object)RuntimeServices.op_Addition("NUMBER X1: ", num4));
	}

	public virtual void Main()
	{
	}
}
