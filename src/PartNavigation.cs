using UnityEngine;

// A paintable part of a garage bike.
[System.Serializable]
public class BikePart {
	public Material material;
	public string textureFilename;
}

// The paintable parts of one bike.
[System.Serializable]
public class BikeParts {
	public BikePart[] parts;
}

// The bike paint editor of the garage: while isEdit is on, RaycastNavigationOnBike picks the part
// (NumberOfPart) and UICustomPaint paints it. Each painted part is kept in PlayerPrefs
// "Paint_<bike>_<part>" (the name of its texture under Resources/cshop) and put back on the next
// start and when another bike is chosen.
[System.Serializable]
public class PartNavigation : MonoBehaviour {
	// By bike, as PlayerPrefs "Bike" numbers them from 1.
	public BikeParts[] bikes;
	public int numBike;
	public int NumberOfPart;
	public bool isEdit;

	public virtual void Start () {
	loadColor();
	}

	public virtual void saveColor () {
	PlayerPrefs.SetString("Paint_" + numBike + "_" + NumberOfPart, bikes[numBike].parts[NumberOfPart].textureFilename);
	}

	public virtual void loadColor () {
	numBike = PlayerPrefs.GetInt("Bike") - 1;
	for (int i = 0; i < bikes[numBike].parts.Length; i++)
	 {
	 if (!PlayerPrefs.HasKey("Paint_" + numBike + "_" + i))
		continue;
	 BikePart part = bikes[numBike].parts[i];
	 part.textureFilename = PlayerPrefs.GetString("Paint_" + numBike + "_" + i);
	 part.material.mainTexture = Resources.Load("cshop/" + part.textureFilename) as Texture;
	 part.material.color = Color.white;
	 }
	}
}
