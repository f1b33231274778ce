/*
 * Loads one car's saved tuning: spoiler, rims, vozduh and glushak variants, ride clearance, front
 * and rear camber, tires and neon colour. Pref keys come from per-car string fields, so each car
 * keeps its own settings. Start reads the saved values into the public selected* fields, refreshes
 * ownership flags and calls the View* methods. Those methods show the chosen parts, move the body
 * and set axle camber. The Select* and Buy* methods write the current selected* values back to
 * prefs, and Buy* also marks the item as owned and re-reads the flags.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class CarTuningLoad : MonoBehaviour {

	public float minClearance;
	public float maxClearance;

	public string obscuredSpoilers, obscuredRims, obscuredVozduh, obscuredGlushak, obscuredClearance, obscuredCamberFront, obscuredCamberRear, obscuredNeon;

	public GameObject[] spoilers;
	public GameObject[] rims;
    public GameObject[] vozduh;
    public GameObject[] glushak;
    public GameObject body;
    public Projector neon;

    /// <summary>
    /// Prices for clearance, camber and bald tires.
    /// </summary>
    public int clearanceCena = 3500, camberCena = 2000, baldTiresCena = 12000;

	public ObscuredInt selectedSpoiler, selectedRims, selectedVozduh, selectedGlushak, selectedTires;
	public ObscuredFloat selectedClearance, selectedCamberFront, selectedCamberRear;
    public Color selectedNeon;

	public bool[] buyingRims;
	public bool[] buyingSpoiler;
    public bool[] buyingVozduh;
    public bool[] buyingGlushak;

	public string[] sendToBuyingRimsPrefs;
	public string[] sendToBuyingSpoilersPrefs;
    public string[] sendToBuyingVozduhPrefs;
    public string[] sendToBuyingGlushakPrefs;

	public int[] rimsCena;
	public int[] spoilerCena;
    public int[] vozduhCena;
    public int[] glushakCena;

	/// <summary>
	/// Body materials; CarSpawner assigns its cubemap to each one.
	/// </summary>
	public Material[] materials;


	// Use this for initialization
	public void Start () {
		// Overwrites any inspector value with 28 rim prices; index 0 is free.
		rimsCena = new int[28] {0, 1100, 1200, 1300, 1400, 1500, 1600, 1500, 1500, 1400, 1500, 1200, 1700, 1800, 1800, 1800, 1200, 1100, 1200, 1600, 1600, 1600, 1500, 1600, 1800, 1500, 1500, 1000};


		selectedSpoiler = ObscuredPrefs.GetInt(obscuredSpoilers);
		selectedRims = ObscuredPrefs.GetInt(obscuredRims);
        selectedVozduh = ObscuredPrefs.GetInt(obscuredVozduh);
        selectedGlushak = ObscuredPrefs.GetInt(obscuredGlushak);

        // Clearance defaults to 0.9 and camber to 0.5, which ViewCamber turns into zero camber.
        selectedClearance = ObscuredPrefs.GetFloat(obscuredClearance, 0.9f);
        selectedCamberFront = ObscuredPrefs.GetFloat(obscuredCamberFront, 0.5f); selectedCamberRear = ObscuredPrefs.GetFloat(obscuredCamberRear, 0.5f);

        selectedTires = ObscuredPrefs.GetInt("selectedTires", 0);


        UpdateBuyingRims(); UpdateBuyingSpoilers(); UpdateBuyingVozduh(); UpdateBuyingGlushak();

		ViewRims(); ViewSpoilers(); ViewVozduh(); ViewGlushak(); ViewClearance(); ViewCamber();

        // Only the player's car loads and shows neon; bots skip it.
        if (!this.GetComponent<CarDynamics>().isBot) { UpdateBuyingNeon(); ViewNeon(); }

	}

	public void ViewRims () {
		for (int j=0; j<=rims.Length-1; j++) {
			rims[j].SetActive(false);
		}
		// Each rim variant uses four consecutive objects, one per wheel. Variant 2 enables indices
		// 8–11, so rims needs at least 4 × (selectedRims + 1) entries.
		rims[selectedRims * 4].SetActive(true); rims[selectedRims * 4 + 1].SetActive(true); rims[selectedRims * 4 + 2].SetActive(true); rims[selectedRims * 4 + 3].SetActive(true);
	}


	public void ViewSpoilers () {
		for (int i=0; i<spoilers.Length; i++) {
			spoilers[i].SetActive(false);
		}
		// selectedSpoiler must be a valid index; the other variant views work the same way.
		spoilers[selectedSpoiler].SetActive(true);
        Debug.Log("Postavil spoiler");
	}

    public void ViewVozduh() {
        for (int i = 0; i < vozduh.Length; i++) {
            vozduh[i].SetActive(false);
        }
        vozduh[selectedVozduh].SetActive(true);
        Debug.Log("Postavil vozduhozabornik");
    }

    public void ViewGlushak() {
        for (int i = 0; i < glushak.Length; i++) {
            glushak[i].SetActive(false);
        }
        glushak[selectedGlushak].SetActive(true);
        Debug.Log("Postavil glushak");
    }


    public void ViewClearance() {
        Vector3 v = body.transform.localPosition;
        Debug.Log(v);
        // Maps selectedClearance 0–1 linearly between min and max. With min 0.1, max 0.5 and 0.9
        // selected, y = 0.4 × 0.9 + 0.1 = 0.46.
        v.y = ((maxClearance - minClearance) * selectedClearance) + minClearance;
        body.transform.localPosition = v;
	}

    public void ViewCamber() {
        // A stored 0 gives -10, 0.5 gives 0, and 1 gives 10.
        this.GetComponent<Axles>().rearAxle.camber = (selectedCamberRear - 0.5f) * 20;
        this.GetComponent<Axles>().frontAxle.camber = (selectedCamberFront - 0.5f) * 20;
    }

    public void ViewNeon() {
        // Black means no neon, so the projector is turned off.
        if (selectedNeon != Color.black) {
            neon.enabled = true;
            neon.material.color = selectedNeon;
        } else neon.enabled = false;
    }

	public void SelectRims () {
		ObscuredPrefs.SetInt(obscuredRims, selectedRims);
	}

	public void SelectSpoiler () {
		ObscuredPrefs.SetInt(obscuredSpoilers, selectedSpoiler);
	}

    public void SelectVozduh() {
        ObscuredPrefs.SetInt(obscuredVozduh, selectedVozduh);
    }

    public void SelectGlushak() {
        ObscuredPrefs.SetInt(obscuredGlushak, selectedGlushak);
    }

    public void BuyRims() {
        // Marks the current variant's ownership key, saves it as selected, then refreshes the
        // ownership flags.
        ObscuredPrefs.SetBool(sendToBuyingRimsPrefs[selectedRims], true);
        SelectRims();
        UpdateBuyingRims();
    }

    public void BuySpoiler () {
        ObscuredPrefs.SetBool(sendToBuyingSpoilersPrefs[selectedSpoiler], true);
        SelectSpoiler();
        UpdateBuyingSpoilers();
    }

    public void BuyVozduh() {
        ObscuredPrefs.SetBool(sendToBuyingVozduhPrefs[selectedVozduh], true);
        SelectVozduh();
        UpdateBuyingVozduh();
    }

    public void BuyGlushak() {
        ObscuredPrefs.SetBool(sendToBuyingGlushakPrefs[selectedGlushak], true);
        SelectGlushak();
        UpdateBuyingGlushak();
    }

    /// <summary>
    /// Clearance and camber have no ownership flags; buying only saves the value.
    /// </summary>
    public void BuyClearance() {
        ObscuredPrefs.SetFloat(obscuredClearance, selectedClearance);
    }

    public void BuyCamber() {
        ObscuredPrefs.SetFloat(obscuredCamberFront, selectedCamberFront);
        ObscuredPrefs.SetFloat(obscuredCamberRear, selectedCamberRear);
    }

	public void UpdateBuyingRims () {
		// buyingRims must be at least as long as the key array.
		for (int i=0; i<sendToBuyingRimsPrefs.Length; i++) {
			buyingRims[i] = ObscuredPrefs.GetBool(sendToBuyingRimsPrefs[i]);
		}
	}

	public void UpdateBuyingSpoilers () {
		for (int i=0; i<sendToBuyingSpoilersPrefs.Length; i++) {
			buyingSpoiler[i] = ObscuredPrefs.GetBool(sendToBuyingSpoilersPrefs[i]);
		}
	}

    public void UpdateBuyingVozduh() {
        for (int i = 0; i < sendToBuyingVozduhPrefs.Length; i++) {
            buyingVozduh[i] = ObscuredPrefs.GetBool(sendToBuyingVozduhPrefs[i]);
        }
    }

    public void UpdateBuyingGlushak() {
        for (int i = 0; i < sendToBuyingGlushakPrefs.Length; i++) {
            buyingGlushak[i] = ObscuredPrefs.GetBool(sendToBuyingGlushakPrefs[i]);
        }
    }

    public void UpdateBuyingNeon() {
        // Neon is stored through PlayerPrefsPlus, not ObscuredPrefs; with no saved colour it falls
        // back to black, which means off.
        if (PlayerPrefsPlus.HasKey(obscuredNeon)) {
            selectedNeon = PlayerPrefsPlus.GetColour(obscuredNeon);
        } else selectedNeon = Color.black;
    }

}
