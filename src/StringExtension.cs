/*
 * String helpers that count a character, find or replace its xth occurrence, and read the first
 * letter.
 */
using UnityEngine;

public static class StringExtension {


	static public string GetAndRemoveFirstLetter(this string str)
	{
		string first = str.Substring(0,1);
		str = str.Substring(1);
		return first;
	}

	static public int CountCharacter(this string str , char c)
	{
		int count = 0;
		for(int i = 0 ; i < str.Length ; i++)
		{
			if(str[i] == c) {
				count++;
			}
		}
		return count;
	}

	static public string Change_X_index_of_Y_to_Z(this string str , int x , char y , char z)
	{
		int countOfIteraciones = 0;
		for(int i = 0 ; i < str.Length ; i++)
		{
			if(str[i] == y) {
				if( countOfIteraciones == x )
				{
					// x is zero-based: ("a.b.c", 1, '.', '-') gives "a.b-c". If fewer matches
					// exist, the string comes back unchanged.
					return str.Substring(0,i) + z + str.Substring(i+1);
				}

				countOfIteraciones++;
			}
		}
		return str;
	}

	static public int Get_index_number_x_of_y(this string str , int x , char y)
	{
		int countOfIteraciones = 0;
		for(int i = 0 ; i < str.Length ; i++)
		{
			if(str[i] == y) {
				if( countOfIteraciones == x )
				{
					return i;
				}
				
				countOfIteraciones++;
			}
		}
		// Returns 0 both when there is no xth match and when the match is at index 0.
		return 0;
	}

}
