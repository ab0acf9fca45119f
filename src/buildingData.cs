// A building of the village (one level of it), read from Resources/Buildings.json.
public class buildingData {
	public string name;
	public string titleLabel;
	public string descLabel;
	public int price;
	public string[] requires;
	public string buildingImage;
}
