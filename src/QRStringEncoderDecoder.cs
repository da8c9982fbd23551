/*
 * Compresses a level string made of digits 0 to 3, and restores it. Encode packs each pair of
 * digits into one hex character and then run-length encodes repeats. Decode undoes these two steps
 * in reverse order. Start prints one level's round trip.
 */
using UnityEngine;

public class QRStringEncoderDecoder : MonoBehaviour {

	void Start () {
		Level level = LevelsList.GetLevel(0,8);
		print(level.levelStructure);

		string code = Encode(level.levelStructure);
		print(code);

		code = Decode(code);
		print(code);
	}

	//Encode
	public static string Encode (string code) {

		code = HexaEncode(code);

		code = AlanEncode(code);
		
		return code;
	}
	//DeCode
	public static string Decode (string code) {

		code = AlanDecode(code);

		code = HexaDecode(code);

		return code;
	}

	private static string HexaEncode(string code)
	{
		string newCode = string.Empty;

		for(int i = 0; i < code.Length; i+=2)
		{
			int value;
			// A lone trailing digit is treated as if paired with 0: "21" becomes 9, while a lone
			// "2" becomes 8.
			if(i == code.Length - 1)
			{
				value = int.Parse(string.Empty + code[i]) * 4;
			}
			else value = int.Parse(string.Empty + code[i]) * 4 + int.Parse(string.Empty + code[i+1]);

			switch(value)
			{
				case 10:
					newCode += "A";
					break;
				case 11:
					newCode += "B";
					break;
				case 12:
					newCode += "C";
					break;
				case 13:
					newCode += "D";
					break;
				case 14:
					newCode += "E";
					break;
				case 15:
					newCode += "F";
					break;
				default:
					newCode += value;
					break;
			}

		}

		return newCode;
	}

	private static string AlanEncode (string code) {

		string newCode =  string.Empty;
		for(int i = 0 ; i < code.Length ; i++)
		{
			newCode += code[i];
			int count = 1;
			while(i + count < code.Length && code[i+count] == code[i])
			{
				count++;
				if(count >= 9) {break;}
			}

			if(count >= 4)
			{
				// A run of 4 to 9 equal characters becomes the character, then X, then the count,
				// so "0000000" becomes "0X7". Longer runs are split, and shorter runs are copied
				// as they are.
				newCode += "X" + count;
				i += (count - 1);
			}
		}

		return newCode;
	}
	private static string AlanDecode (string code) {

		string newCode = string.Empty;

		for(int i = 0 ; i < code.Length ; i++)
		{
			newCode += code[i];

			// Hex output never contains X, so X marks a run without ambiguity. The character is
			// repeated up to the count, and i then skips the X and the digit.
			if(i+2 < code.Length && code[i+1] == 'X')
			{
				int count = int.Parse(string.Empty + code[i+2]);
				for(int j = count ; j > 1 ; j--)
				{
					newCode += code[i];
				}
				i++;
				i++;
			}

		}

		return newCode;
	}

	private static string HexaDecode(string code)
	{
		string newCode = string.Empty;
		
		for(int i = 0; i < code.Length; i++)
		{
			int value;
			switch(code[i])
			{
				case 'A':
					value = 10;
					break;
				case 'B':
					value = 11;
					break;
				case 'C':
					value = 12;
					break;
				case 'D':
					value = 13;
					break;
				case 'E':
					value = 14;
					break;
				case 'F':
					value = 15;
					break;
				default:
					value = int.Parse(string.Empty + code[i]);
					break;
			}
			
			newCode += value / 4;
			
			// The last character yields only value / 4, which undoes the padding for a lone
			// trailing digit: 81 cells pack into 41 characters.
			if(i < code.Length - 1)
			{
				newCode += value % 4;
			}
			
		}
		
		return newCode;
	}
	
}
