/*
 * Serializable plain data classes that mirror a geocoding JSON response: a status plus results,
 * each with address parts, a formatted address, an identifier, type tags and geometry built from
 * latitude/longitude points.
 */
using System;

[Serializable]
public class GoogleGeoJson
{
	public G_result[] results;

	public string status;
}

[Serializable]
public class G_result
{
	public G_address_component[] address_components;

	public string formatted_address;

	public G_geometry geometry;

	public string place_id;

	public string[] types;
}

[Serializable]
public class G_address_component
{
	public string long_name;

	public string short_name;

	public string[] types;
}

[Serializable]
public class G_geometry
{
	/// <summary>
	/// Both bounds and viewport are rectangles given by their northeast and southwest corner
	/// points.
	/// </summary>
	public G_Rect bounds;

	public G_latlng location;

	public string location_type;

	public G_Rect viewport;
}

[Serializable]
public class G_Rect
{
	public G_latlng northeast;

	public G_latlng southwest;
}

[Serializable]
public class G_latlng
{
	/// <summary>
	/// A float holds about seven significant digits, so coordinates keep roughly five decimal
	/// places.
	/// </summary>
	public float lat;

	public float lng;
}
