using System;
using UnityEngine;

[Serializable]
public class Math_Test : MonoBehaviour
{
	private int new_number = 9856;

	public virtual void Awake()
	{
		// Splits new_number into decimal digits by place value: 9856 gives 9, 8, 5, 6. It assumes
		// four digits; larger values leave thousands above 9.
		int thousands = new_number / 1000;
		int hundreds = (new_number - thousands * 1000) / 100;
		int tens = (new_number - (thousands * 1000 + hundreds * 100)) / 10;
		int ones = new_number - (thousands * 1000 + hundreds * 100 + tens * 10);
		Debug.Log("NUMBER X1000: " + thousands);
		Debug.Log("NUMBER X100: " + hundreds);
		Debug.Log("NUMBER X10: " + tens);
		Debug.Log("NUMBER X1: " + ones);
	}

	public virtual void Main()
	{
	}
}
