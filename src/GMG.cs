/*
 * Lets the player pick one of four cars, saves the choice in PlayerPrefs under "CarModel" as a
 * one-letter code from "a" to "d", and shows the matching marker and car objects. Start restores
 * the marker for the saved code, and Update re-reads the code every frame to enable the matching
 * car object. SelectedCar changes the choice and gates three cars behind HSP thresholds, while the
 * remaining public methods load scenes by name.
 */
using UnityEngine;

public class GMG : MonoBehaviour 
{
	public string CarActiv="a";
	public GameObject AudiPanel;
	public GameObject MercPanel;
	public GameObject VlozvaPanel;
	public GameObject FerariPanel;
	public GameObject AudiActiv;
	public GameObject MercActiv;
	public GameObject VlozvaActivl;
	public GameObject FerariActiv;
	public GameObject AudiCar;
	public GameObject MercCar;
	public GameObject VlozvaCar;
	public GameObject FerariCar;
	public int HSP;

	void Start () 
	{	
		// AudiPanel acts as the sign of the selection scene, and without it no marker is restored.
		if (AudiPanel != null) {
			CarActiv = PlayerPrefs.GetString ("CarModel");
			if (CarActiv == "a") {
				audiactiv ();
			}
			if (CarActiv == "b") {
				mercedesactiv ();
			}
			if (CarActiv == "c") {
				volvagenactiv ();
			}
			if (CarActiv == "d") {
				ferariactiv ();
			}
		}
	}
	
	void Update () 
	{ 
		// HSP is set to 5000 every frame, so all three thresholds below and in SelectedCar pass,
		// and any value written to it elsewhere is replaced before it is used.
		HSP = 5000;
		CarActiv = PlayerPrefs.GetString ("CarModel");
		if (MercPanel != null) {
			if (HSP >= 1000) {
				MercPanel.SetActive (false);
			}
			if (HSP >= 200) {
				VlozvaPanel.SetActive (false);
			}
			if (HSP >= 600) {
				FerariPanel.SetActive (false);
			}
		}
		// Because the code is read every frame, a car chosen through SelectedCar appears on the
		// next frame with no extra call.
		if (AudiCar != null) {
			if (CarActiv == "a") {
				audi_car_activ ();
			}
			if (CarActiv == "b") {
				mercedes_car_activ ();
			}
			if (CarActiv == "c") {
				volvagen_car_activ ();
			}
			if (CarActiv == "d") {
				ferari_car_activ ();
			}
		}

	}
	public void SelectedCar(string model)
	{
		if (model == "audi") {
			audiactiv ();
		}
		// Audi has no threshold, but the others need HSP of at least 1000, 200 and 600, so with
		// HSP at 500 only "audi" and "volvagen" are accepted and other names are ignored.
		if ((model=="mercedes")&&(HSP>=1000)) {
			mercedesactiv ();
		}
		if ((model=="volvagen")&&(HSP>=200)) {
			volvagenactiv ();
		}
		if ((model=="ferari")&&(HSP>=600)) {
			ferariactiv ();
		}
	}

	/// <summary>
	/// Each of these four methods enables its own marker, disables the other three and saves its
	/// code, so one call leaves exactly one marker visible.
	/// </summary>
	void audiactiv()
	{
		AudiActiv.SetActive (true);
		MercActiv.SetActive (false);
		VlozvaActivl.SetActive (false);
		FerariActiv.SetActive (false);
		PlayerPrefs.SetString ("CarModel", "a");
	}

	void mercedesactiv()
	{
		AudiActiv.SetActive (false);
		MercActiv.SetActive (true);
		VlozvaActivl.SetActive (false);
		FerariActiv.SetActive (false);
		PlayerPrefs.SetString ("CarModel", "b");
	}

	void volvagenactiv()
	{
		AudiActiv.SetActive (false);
		MercActiv.SetActive (false);
		VlozvaActivl.SetActive (true);
		FerariActiv.SetActive (false);
		PlayerPrefs.SetString ("CarModel", "c");
	}

	void ferariactiv()
	{
		AudiActiv.SetActive (false);
		MercActiv.SetActive (false);
		VlozvaActivl.SetActive (false);
		FerariActiv.SetActive (true);
		PlayerPrefs.SetString ("CarModel", "d");
	}

	void audi_car_activ()
	{
		AudiCar.SetActive (true);
		MercCar.SetActive (false);
		VlozvaCar.SetActive (false);
		FerariCar.SetActive (false);
	}

	void mercedes_car_activ()
	{
		AudiCar.SetActive (false);
		MercCar.SetActive (true);
		VlozvaCar.SetActive (false);
		FerariCar.SetActive (false);
	}

	void volvagen_car_activ()
	{
		AudiCar.SetActive (false);
		MercCar.SetActive (false);
		VlozvaCar.SetActive (true);
		FerariCar.SetActive (false);
	}

	void ferari_car_activ()
	{
		AudiCar.SetActive (false);
		MercCar.SetActive (false);
		VlozvaCar.SetActive (false);
		FerariCar.SetActive (true);
	}

	public void level1()
	{
		Application.LoadLevel ("level1");
	}

	public void cars()
	{
		Application.LoadLevel ("cars");
	}

	public void menu()
	{
		Application.LoadLevel ("menu1");
	}
}
