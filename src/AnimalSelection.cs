/*
 * Shows only the HuntingAnimal entry whose index is saved under the SelectedAnimal preference and
 * hides every other entry at start.
 */
using UnityEngine;

public class AnimalSelection : MonoBehaviour
{
    public GameObject[] HuntingAnimal;
    public int selectedAnimal;

	// Use this for initialization
	void Start ()
	{
	    
        // An unsaved key yields 0, so the first entry shows.
        selectedAnimal = PlayerPrefs.GetInt("SelectedAnimal");

        for (int i = 0; i < HuntingAnimal.Length; i++)
        {
            if (i == selectedAnimal)
            {
                HuntingAnimal[i].SetActive(true);
            }
            else
            {
                HuntingAnimal[i].SetActive(false);
            }
        }
    }

   
}
