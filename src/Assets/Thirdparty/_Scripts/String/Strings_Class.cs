/*
 * Lends out one shared StringBuilder, created with capacity 127 on the first request. Callers must
 * finish with GetResultAndReleaseStringBuilder, which returns the text, empties the builder and
 * frees it; asking again before that throws NotSupportedException.
 */
using UnityEngine;
using System.Text;

namespace Helper
{
	public class Strings
	{
		static StringBuilder s_stringBuilder;
		static bool s_stringBuilderAvailable;

		public static StringBuilder GetStringBuilder()
		{
			if (s_stringBuilder == null)
			{
				s_stringBuilder = new StringBuilder( 127 );
				s_stringBuilderAvailable = true;
			}

			if( s_stringBuilderAvailable )
			{
				s_stringBuilderAvailable = false;
				return s_stringBuilder;
			}
			else
			{
				throw new System.NotSupportedException( "StringBuilder is already in use! Remember to use ReleaseStringBuilder() once you are done." );
			}
		}

		public static string GetResultAndReleaseStringBuilder()
		{
			string result = s_stringBuilder.ToString();
			s_stringBuilder.Length = 0;
			s_stringBuilderAvailable = true;
			return result;
		}
	}
}
