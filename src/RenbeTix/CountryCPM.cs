/*
 * Plain data pair of a country code and the CPM value CPMParser parsed for it.
 */
namespace RenbeTix
{
	public class CountryCPM
	{
	    	
		public string Country { get; set; }

		public float CPM { get; set; }
	}
}
