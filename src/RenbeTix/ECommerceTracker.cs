/*
 * Keeps per-country CPM tables for video, fullscreen and banner ads, parsed in Start from
 * GTMParameters strings, and answers which entry applies to the player's stored country. The
 * private overload tries an exact country match, then the default country, then builds a default
 * entry with CPM_DEFAULT_VALUE. The lists are null until Start has run, so GetCPMCountryPair must
 * not be called earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.selbedor.ecommerce;
using UnityEngine;


namespace RenbeTix
{
	public class ECommerceTracker : MonoBehaviour
	{
		/// <summary>
		/// Also the CPM CPMParser gives its fallback entry.
		/// </summary>
		public static float	CPM_DEFAULT_VALUE							= 0;
		private string staticProvider;
		private string videoProvider;
		private string bannerProvider;

		List<CountryCPM> countriesCPMVideo;
		List<CountryCPM> countriesCPMFullscreen;
		List<CountryCPM> countriesCPMBanner;
			
	    void Start()
	    {
			// The parser returns an untyped ArrayList of CountryCPM, cast here to typed lists.
			countriesCPMVideo = new CPMParser().ParseCountryCPMPairs(GTMParameters.VideoCPM).Cast<CountryCPM>().ToList();
			countriesCPMFullscreen = new CPMParser().ParseCountryCPMPairs(GTMParameters.FullscreenCPM).Cast<CountryCPM>().ToList();
			countriesCPMBanner = new CPMParser().ParseCountryCPMPairs(GTMParameters.BannerCPM).Cast<CountryCPM>().ToList();
	    }

		public CountryCPM GetCPMCountryPair( CPMAdTypes type )
		{
			// Any type other than Video or Fullscreen uses the banner list.
			return GetCPMCountryPair(type == CPMAdTypes.Video ? countriesCPMVideo : type == CPMAdTypes.Fullscreen ? countriesCPMFullscreen : countriesCPMBanner);
		}


		CountryCPM GetCPMCountryPair(List<CountryCPM> CPMs)
		{
			// Matching is case-insensitive because both sides are upper-cased.
			string country = PlayerPrefsAdapter.Country.ToUpper();

			/* if our valid country is not in the country list, use default. Default is assumed to be present in each list */
			if (!CPMs.Any(x => x.Country.ToUpper() == country))
			{
				if (CPMs.Any(x => x.Country.ToUpper() == UrlCountryChecker.DEFAULT_COUNTRY.ToUpper()))
				{
					country = UrlCountryChecker.DEFAULT_COUNTRY.ToUpper();
				}
				else
				{
					// Reached when a list holds neither the player's country nor the default, e.g.
					// a string whose pairs the parser all rejected; the new entry is returned but
					// not added to the list.
					CountryCPM defaultFakeCountry = new CountryCPM
					{
						Country = UrlCountryChecker.DEFAULT_COUNTRY,
						CPM = CPM_DEFAULT_VALUE
					};

					return defaultFakeCountry;
				}
			}

			// If a country appears more than once, the first entry wins.
			return CPMs.First(x => x.Country.ToUpper() == country);
		
		}

	    public void OnButtonClick()
	    {
	    }

	    public void OnButtonClick2()
	    {
	    }

	    public void OnButtonClick3()
	    {
	    }

	    public void OnButtonClick4()
	    {
	    }


	    public void OnButtonClick5()
	    {
	    }

	    public void OnButtonClick6()
	    {
	    }

	}
}
