/*
 * Formats an int as decimal text in one lazily created shared StringBuilder. It pads with leading
 * zeros up to minDigits. If the number has more digits than maxDigits, it writes maxDigits nines
 * instead. The static overloads count digits and correct bad limits, then call Intern_Int2String,
 * which emits the digits from the highest power of ten down.
 */
using System.Text;

namespace Helper {
	public class Conversion {
		
		private static Conversion s_instance;
		private StringBuilder m_stringBuilder;

		private static Conversion Instance {
			get {
				if (s_instance == null) {
					s_instance = new Conversion();
					s_instance.Initialize();
				}
				return s_instance;
			}
		}

		/// <summary>
		/// Example: Int2String(42, 4) has 2 digits, so maxDigits becomes 4 and the result is
		/// "0042".
		/// </summary>
		public static string Int2String (int number, int minDigits) {
			int digits = Math.CountIntDigits (number);
			int maxDigits = (digits < minDigits ? minDigits : digits);
			return Instance.Intern_Int2String (number, digits, minDigits, maxDigits);
		}

		/// <summary>
		/// Example: Int2String(1234, 1, 3) has 4 digits against a limit of 3 and returns "999".
		/// </summary>
		public static string Int2String (int number, int minDigits, int maxDigits) {
			int digits = Math.CountIntDigits (number);
			// Bad limits are logged and corrected instead of throwing.
			if (maxDigits < minDigits) {
				Console.LogError ("Parameter Error: maxDigits < minDigits!");
				maxDigits = minDigits;
			}
			if (maxDigits < 1) {
				Console.LogError ("Parameter Error: maxDigits must be >1.");
				maxDigits = 1;
			}
			return Instance.Intern_Int2String (number, digits, minDigits, maxDigits);
		}

		private void Initialize () {
			m_stringBuilder = new StringBuilder (64);
		}

		/// <summary>
		/// The builder is reused, but ToString returns a new string each call, so earlier results
		/// are unaffected.
		/// </summary>
		private string Intern_Int2String (int number, int digits, int minDigits, int maxDigits) {
			// reset stringBuilder and maxStringLength beforehand
			m_stringBuilder.Length = 0;

			// prefix negative sign and convert to positive
			if (number < 0) {
				// The sign is written before any padding, so -5 with minDigits 3 gives "-005".
				m_stringBuilder.Append ('-');
				number = -number;
			}

			// Raising minDigits to the real digit count makes inner zeros print, e.g. 105 with
			// minDigits 1 still gives "105".
			minDigits = (minDigits < digits ? digits : minDigits);

			// determine output length
			if (maxDigits < digits) {
				// Overflow case: the number is too wide, so maxDigits nines are written and its
				// own digits are ignored.
				for (; maxDigits > 0; maxDigits--) {
					m_stringBuilder.Append ('9');
				}
			}
			else {
				// Here maxDigits is at least digits, so the loop walks every allowed position from
				// maxDigits down to 1.
				digits = (maxDigits < digits ? digits : maxDigits);
				int currentDigit = 0;

				// go through digit-decimals from first '1','10','100',... to 'maxDigits' '1...000...000'
				for (; digits > 0; digits--) {
					int powerOfTen = 1;
					// powerOfTen ends as 10^(digits-1), e.g. 100 at the third position from the
					// right.
					for (currentDigit = 1; currentDigit < digits; currentDigit++) {
						powerOfTen *= 10;
					}

					// subtract current digit from number while counting amout of digit for according power of ten
					int currentDigitCount = number / powerOfTen;
					number -= powerOfTen * currentDigitCount;

					// convert to appropriate string character/s
					AppendDigit (currentDigitCount, minDigits >= digits);
				}
			}

			return m_stringBuilder.ToString ();
		}

		/// <summary>
		/// Zero is written only when includeZero is set. Values outside 0-9 log an error and append
		/// nothing.
		/// </summary>
		private void AppendDigit (int digit, bool includeZero) {
			switch (digit) {
				case 0:
					if (includeZero) {
						m_stringBuilder.Append ('0');
					}
					break;
				case 1: m_stringBuilder.Append ('1');
					break;
				case 2: m_stringBuilder.Append ('2');
					break;
				case 3: m_stringBuilder.Append ('3');
					break;
				case 4: m_stringBuilder.Append ('4');
					break;
				case 5: m_stringBuilder.Append ('5');
					break;
				case 6: m_stringBuilder.Append ('6');
					break;
				case 7: m_stringBuilder.Append ('7');
					break;
				case 8: m_stringBuilder.Append ('8');
					break;
				case 9: m_stringBuilder.Append ('9');
					break;
				default:
					Console.LogError ("Error converting int to digit (Out of Range: 0-9)", ConsoleCategory.Default);
					break;
			}
		}
	} // class: Conversion
} // namespace: Helper
