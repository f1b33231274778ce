/*
 * Sets up lighting and a shared material from the current quality level. Level 0 turns off the
 * listed lights, uses colorLow for a gray ambient color and gives the material a cutout shader.
 * Any other level does the opposite with colorHigh. For example, 128 gives 0.5 on each channel.
 */
using UnityEngine;

public class QualityControl : MonoBehaviour 
{
	public GameObject[] light;
	public int colorLow, colorHigh;
	public Material dereviaSved;

	int qualityLevel;

	void Start () 
	{
		qualityLevel = QualitySettings.GetQualityLevel();

		if(qualityLevel == 0)
		{
			foreach (GameObject lowLight in light)
			{
				lowLight.SetActive(false);
			}

			RenderSettings.ambientLight = new Color(colorLow / 256.0f, colorLow / 256.0f, colorLow / 256.0f, 1.0f);
			dereviaSved.shader = Shader.Find("Transparent/Cutout/Diffuse");
		} else
		{
			foreach (GameObject lowLight in light)
			{
				lowLight.SetActive(true);
			}

			RenderSettings.ambientLight = new Color(colorHigh / 256.0f, colorHigh / 256.0f, colorHigh / 256.0f, 1.0f);
			dereviaSved.shader = Shader.Find("Transparent/Diffuse");
		}
	}
}
