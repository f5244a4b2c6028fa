/*
 * Loads a CSV of in-app products from the localization bundle at Awake and builds, for each SKU,
 * an InAppPrice map from country code to a price held in millionths of the currency unit. The
 * GetPrice methods divide by 1,000,000 and format the result as currency for the detected country.
 * They fall back to the US price with en-US formatting, and an unknown SKU returns "$0.00".
 * SplitCsvGrid and SplitCsvLine turn the file into a [column,row] grid, and parsePrice splits the
 * semicolon-separated price column.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Text.RegularExpressions;

public class InAppProducts : MonoBehaviour {

	private static InAppProducts _instance;

	/// <summary>
	/// Reuses a scene object named "InAppProducts" or creates one; adding the component runs Awake,
	/// which loads the data.
	/// </summary>
	public static InAppProducts Instance
	{
		get {
			if (_instance == null) {

				GameObject tempObj = GameObject.Find("InAppProducts");
				if (tempObj != null) 
					_instance = tempObj.GetComponent<InAppProducts>();

				if (_instance == null) 
					_instance = new GameObject("InAppProducts").AddComponent<InAppProducts>();
			}

			return _instance;
		} 
	}

	private Dictionary<string, InAppPrice> _inAppProducts = new Dictionary<string, InAppPrice>();

	private TextAsset csvFile;

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);

		if (csvFile == null)
			csvFile = P3BundleMgr.Instance.m_LocalizationBundle.Load("InAppProducts", typeof(TextAsset)) as TextAsset;

		init ();
	}

    /// <summary>
    /// Always uses the KR price with the fraction cut off, e.g. "1200000000" becomes 1200 and
    /// returns "1200".
    /// </summary>
    public string GetPriceForNStore(string sku)
    {
        if (!_inAppProducts.ContainsKey(sku))
            return "$0.00";

        InAppPrice price = _inAppProducts[sku];
        string cultureName = "KR";
        double dp = Convert.ToDouble(price.GetPrice(cultureName)) / 1000000;

        return string.Format("{0}", (int)dp);
    }

    public string GetPrice(string sku)
    {
        if (!_inAppProducts.ContainsKey(sku))
            return "$0.00";

        InAppPrice price = _inAppProducts[sku];

        // Picks the first specific culture whose name ends with the country code, e.g. "KR"
        // matches "ko-KR".
        string cultureName = CountryDetection.Instance.countryCode.ToUpper();
		CultureInfo culInfo = null;

		foreach( CultureInfo ci in CultureInfo.GetCultures(CultureTypes.SpecificCultures) )
		{
			if( ci.Name.ToUpper().EndsWith( cultureName.ToUpper() ) ) { culInfo = ci; break; }
		}

		// Falls back to US when the code is "NN", the product has no price for that code, or no
		// culture matched; a product with no "US" entry then throws from InAppPrice.GetPrice.
		if (cultureName.Equals ("NN") || !price.IsContains (cultureName) || culInfo == null) {

			cultureName = "US";
			double dp = Convert.ToDouble (price.GetPrice (cultureName)) / 1000000;
			return string.Format (new CultureInfo ("en-US"), "{0:C}", dp);

		} else {
			double dp = Convert.ToDouble (price.GetPrice (cultureName)) / 1000000;
			return string.Format (culInfo, "{0:C}", dp);	
		}
	}

    public string GetPrice(string sku, double discount)
    {
        if (!_inAppProducts.ContainsKey(sku))
            return "$0.00";

        InAppPrice price = _inAppProducts[sku];

        string cultureName = CountryDetection.Instance.countryCode.ToUpper();
		CultureInfo culInfo = null;

		foreach( CultureInfo ci in CultureInfo.GetCultures(CultureTypes.SpecificCultures) )
		{
			if( ci.Name.ToUpper().EndsWith( cultureName.ToUpper() ) ) { culInfo = ci; break; }
		}

		if (cultureName.Equals ("NN") || !price.IsContains (cultureName) || culInfo == null) {

			cultureName = "US";
			// Dividing by (1 - discount) gives the pre-discount price: 990000 with discount 0.5 is
			// 0.99 / 0.5 = 1.98, shown as "$1.98".
			double dp = Convert.ToDouble (price.GetPrice (cultureName)) / 1000000 / (1-discount);
			return string.Format (new CultureInfo ("en-US"), "{0:C}", dp);

		} else {
			double dp = Convert.ToDouble (price.GetPrice (cultureName)) / 1000000 / (1-discount);
			return string.Format (culInfo, "{0:C}", dp);	
		}
	}

	private void init() {

		string[,] gridResult = SplitCsvGrid(csvFile.text);

		// Row 0 is taken as the header; GetUpperBound(1) equals the line count, so with 10 lines
		// only rows 1 to 8 are read.
		for (int index = 1; index < gridResult.GetUpperBound(1)-1; index++) {

			string sku = gridResult [0, index];

			// Column 0 holds the SKU, column 5 must be exactly "false" for the row to load, and
			// column 6 holds the prices.
			string active = gridResult [5, index];
			if (active.Equals ("false")) {

				string priceLine = gridResult [6, index];
								
				string[] prices = parsePrice(priceLine);
								
				InAppPrice inAppPrice = new InAppPrice();

				// Entries alternate between code and price, so "KR;1200000000;US;990000" gives KR
				// → 1200000000 and US → 990000; the list needs an even count, and a duplicate SKU
				// makes Add throw.
				for(int i=0; i<prices.Length; i++)
					if(i%2 == 0)
						inAppPrice.AddPrice(prices[i].Trim(), prices[i+1]);

				_inAppProducts.Add(sku, inAppPrice);
			}
		}
	}

	private string[] parsePrice(string line) {
		var values = from Match match in Regex.Matches(line, @"(((?<x>(?=[;\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^;\r\n]+));?)", RegexOptions.ExplicitCapture)
		             select match.Groups[1].Value;
		
		return values.ToArray();
	}

	public static void DebugOutputGrid(string[,] grid)
	{
		string textOutput = "";
		for (int y = 0; y < grid.GetUpperBound(1); y++) {
			for (int x = 0; x < grid.GetUpperBound(0); x++) {
				
				textOutput += grid[x,y];
				textOutput += "|";
			}
			textOutput += "\n";
		}
		Debug.Log(textOutput);
	}

	public static string[,] SplitCsvGrid(string csvText)
	{
		string[] lines = csvText.Split("\n"[0]);

		// find the max number of columns
		var maxcolumns = 0;
		for (var i = 0 ; i < lines.Length; i ++){
			string[] row_values = SplitCsvLine(lines[i]);
			maxcolumns = Mathf.Max(maxcolumns, row_values.Length);
				
		}
		
		// Creates new 2-dimensional array.
		string[,] outputGrid = new string[maxcolumns+1, lines.Length + 1];
		
		for (int y = 0; y < lines.Length; y++)
		{
			string[] row_values = SplitCsvLine( lines[y]);
			for ( int x=0; x < row_values.Length; x++ )
			{
				outputGrid[x,y] = row_values[x];
				
				// Replaces "" with " in the output.
				outputGrid[x,y] = outputGrid[x,y].Replace ("\"\"", "\"");
			}
		}
		
       
        return outputGrid;
	}

	
	public static string[] SplitCsvLine(string line)
	{
		return (from Match m in Regex.Matches( line,
		                                      @"(((?<x>(?=[,\r\n]+))|""(?<x>([^""]|"""")+)""|(?<x>[^,\r\n]+)),?)",
		                                      RegexOptions.ExplicitCapture)
		        select m.Groups[1].Value).ToArray();
	}
}
