/*
 * Turns on the first four objects of the rim set chosen by selectedRims, at Start or whenever
 * SetRims is called.
 */
using UnityEngine;

public class MasivVMasive : MonoBehaviour 
{
    [System.Serializable]
    public class RimSet
    {
        public GameObject[] q;
    }

    public RimSet[] w;

    public int selectedRims;

	public void Start ()
    {
        SetRims();
	}
    public void SetRims()
    {
        // Needs selectedRims within w and at least four entries in that set's q.
        for (int h = 0; h <= 3; h++) 
        {
            w[selectedRims].q[h].SetActive(true);
        }
    }
}
