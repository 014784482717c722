/*
 * Reads a string array in order: readString returns the element at pos and advances pos, and eos
 * reports when pos has passed the last element.
 */
using UnityEngine;

//字符串数组流
public class StringArrayStream
{ 
		public StringArrayStream ()
		{
				strs = null;
				pos = 0;
		}
		public string[] strs {
				get;
				set;
		}

		public int pos {
				get;
				set;
		}

		public void clear ()
		{
				strs = null;
				pos = 0;
		}

		public string readString ()
		{
				// Reading past the end throws IndexOutOfRangeException, so eos should be checked
				// before each read.
				return strs [pos++];
		}

		public bool eos ()
		{
				return pos >= strs.Length;
		}
}
