/*
 * Parses a string of country and CPM pairs, such as "us-1.5;gb-0.8", into CountryCPM objects in an
 * ArrayList. Pairs are split on ';' and each pair on '-', the country being upper-cased. Null or
 * empty input, or an exception while parsing, yields a one-item list with the default country and
 * the default CPM.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

namespace RenbeTix
{
	public class CPMParser
	{

		static int COUNTRY_CODE_LENGTH = 2;

		public ArrayList ParseCountryCPMPairs(string stringToParse)
		{
			if (string.IsNullOrEmpty(stringToParse))
			{
				return Default();
			}

			ArrayList result = new ArrayList();

			try
			{
				string[] pairs = stringToParse.Split(';');

				foreach(string myPair in pairs )
				{
					string[] pair = myPair.Split('-');

					CountryCPM cpmCountryPair = new CountryCPM();

					/* First is always country */
					cpmCountryPair.Country = pair[0].ToUpper();

					float cpm = 0;

					// Pairs without '-' or with an unparseable number are skipped; invariant
					// culture makes '.' the decimal point on any device, and AllowThousands reads
					// "de-1,500" as 1500.
					if (pair.Length > 1 && float.TryParse (pair [1], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out cpm))
					{
						// Only two-letter codes or the default country are kept, so "usa-2" is
						// dropped; if every pair is dropped the list comes back empty, not
						// default.
						cpmCountryPair.CPM = cpm;
						/* Country should be ISO-3166-1 Alpha-2 and cpm = float */
						if(cpmCountryPair.Country.Length == COUNTRY_CODE_LENGTH || cpmCountryPair.Country.ToUpper() == UrlCountryChecker.DEFAULT_COUNTRY.ToUpper())
						{
							result.Add(cpmCountryPair);
						}
					}
				}
			}
			catch(System.Exception)
			{
				return Default();
			}

			return result;
		}

		ArrayList Default()
		{
			ArrayList result = new ArrayList();

			CountryCPM cpm = new CountryCPM();
			cpm.Country = UrlCountryChecker.DEFAULT_COUNTRY.ToUpper();
			cpm.CPM = ECommerceTracker.CPM_DEFAULT_VALUE;

			result.Add(cpm);

			return result;
		}
	}
}
