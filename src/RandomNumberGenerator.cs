/*
 * Builds arrays of distinct random integers and shuffles arrays in place, both through Unity's
 * Random.Range.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomNumberGenerator 
{
	public RandomNumberGenerator()
	{

	}

	/// <summary>
	/// Values fall in [piMinLimit, piMaxLimit) because integer Random.Range excludes the max, so
	/// miLength must not exceed piMaxLimit - piMinLimit or the retry loop never ends.
	/// </summary>
	public int[] NumberGenerator(int piMinLimit, int piMaxLimit, int miLength)
	{
		List<int> container = new List<int>();

		for(int i = 0; i < miLength; i++)
		{
			int newRandomNumber = Random.Range(piMinLimit, piMaxLimit);

			if(i == 0)
			{
				container.Add (newRandomNumber);
			}
			else
			{
				while(true)
				{
					newRandomNumber = Random.Range(piMinLimit, piMaxLimit);

					if(!Search(container, newRandomNumber))
					{
						container.Add (newRandomNumber);
						break;
					}
				}
			}
		}

		return container.ToArray ();
	}
		
	private bool Search(List<int> Container, int number)
	{
		foreach(int i in Container)
		{
			if(i == number)
			{
				return true;
			}
		}

		return false;
	}

	public int[] NumbersReshuffle(int[] numbers)
	{
		for(int i = 0 ; i < numbers.Length; i++)
		{
			// Index lands in 0..Length-2, keeping random + 1 in bounds; for example, Length 4
			// gives 0..2.
			int random = Random.Range(0 , 1000) % (numbers.Length - 1) ;

			int holder = numbers[random + 1] ;

			numbers[random + 1] = numbers[random] ;
			numbers[random] = holder ;
		}

		return numbers;
	}
		
		
}
