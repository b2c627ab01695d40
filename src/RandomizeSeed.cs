/*
 * Fills the seed field with a random word of 5 to 9 letters, since the upper bound of the integer
 * Random.Range is exclusive. A consonant is always followed by a vowel. Otherwise a vowel is
 * picked with a 30 percent chance while fewer than two vowels have come in a row, and a consonant
 * in all other cases. The result never has two consonants or three vowels in a row.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RandomizeSeed : MonoBehaviour
{
	public InputField textfield;
	private char[] consonant = new[]{'b', 'c', 'd', 'f', 'g', 'h', 'j', 'k', 'l', 'm', 'n', 'p', 'q', 'r', 's', 't', 'v', 'w', 'x', 'y', 'z'};
	private char[] vowel = new[]{'a', 'e', 'i', 'o', 'u'};
	/// <summary>
	/// These counters carry over between Randomize calls, so a new seed starts from the state the
	/// last one ended in.
	/// </summary>
	private int vowelStreakCount = 0;
	public bool lastWasConsonant = false;
	
	
	public void Randomize()
	{
        string seed = string.Empty;
        int seedLength = UnityEngine.Random.Range(5, 10);
        for (int i = 0; i < seedLength; i++)
        {
            seed += chooseLetter();
        }



        textfield.value = seed;
	
	}
	
	
	public char chooseLetter()
	{
		if(this.lastWasConsonant==true)
		{
			return this.chooseVowel();	
		}
		else
		{
			if(UnityEngine.Random.value<0.3f && this.vowelStreakCount<2)
			{
				return this.chooseVowel();	
			}
			else
			{
				return this.chooseConsonant();
			}
		}
	}
	
	public char chooseConsonant()
	{
		this.lastWasConsonant=true;
		this.vowelStreakCount=0;
		
		return consonant[UnityEngine.Random.Range(0, consonant.Length)];
	}
	
	public char chooseVowel()
	{
		this.lastWasConsonant=false;
		this.vowelStreakCount++;
		
		return vowel[UnityEngine.Random.Range(0, vowel.Length)];
	}	
}
