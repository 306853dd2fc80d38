/*
 * Logs a built text every frame, made either through the builder from Strings.GetStringBuilder or
 * by repeated string concatenation, so toggling m_useStringBuilder compares the two with the same
 * content and m_loops.
 */
using UnityEngine;
using Helper;

public class CheckStringBuilder : MonoBehaviour
{
    public bool m_useStringBuilder;
	public int m_loops = 10;

	private void Update ()
	{
        if (m_useStringBuilder) {
            Debug.Log(UpdateWithSB());
        } else {
            Debug.Log(UpdateWithStrings());
        }
	}

    private string UpdateWithSB()
    {
        var builder = Strings.GetStringBuilder();
		builder.Append ("StringBuilderTest: 1 Loops:").Append (m_loops).Append ("\n");
		for(var i=0; i<m_loops; i++)
		{
			builder.Append ("jnfgkjn");
			builder.Append ("nkjng\n");
			builder.Append ("jkjamsdkjndfkjndfgkjsdnf");
		}
        // The text is read back through Strings, not from builder, so this call is paired with the
        // GetStringBuilder call at the top.
        return Strings.GetResultAndReleaseStringBuilder();
    }

    private string UpdateWithStrings()
    {
        string input = "StringBuilderTest: 1 Loops:";
		input += m_loops.ToString();
		input += "\n";
		// Each += here makes a new string, so the copying grows with m_loops.
		for(var i=0; i<m_loops; i++)
		{
			input += "jnfgkjn";
			input += "nkjng\n";
			input += "jkjamsdkjndfkjndfgkjsdnf";
		} 
        return input;
    }
}
