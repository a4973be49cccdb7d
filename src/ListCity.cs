using System;
using UIWidgets;

/// <summary>
/// The settings poster's city list: a row a city, with its latitude and longitude labels.
/// </summary>
public class ListCity : ListViewCustom<ListCityDescription> {

	//■■■■■■■■■■■■■■■■■■■■■■■■■
	void Awake() {
		// A picked city goes to the settings poster above the list, as changeStateAreaList(ListCity).
		OnSelect.AddListener((index, item) => SendMessageUpwards("changeStateAreaList", this));
	}
}

/// <summary>
/// One row of the city list, as shown: for example "Tokyo", "N35°", "E140°".
/// </summary>
[Serializable]
public class ListCityDescription {
	public string Name;
	public string Lat;
	public string Long;
}
