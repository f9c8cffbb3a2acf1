/*
 * Cycles an index through 0 to 3 with arrow buttons, hides the previous selectAnimal entry and
 * saves the index under SelectedAnimal, the key AnimalSelection reads.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class ButtonsSelections : MonoBehaviour
{
    public int count;
    public GameObject[] selectAnimal;
	// Use this for initialization
	void Start ()
	{
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.showInterstitial(CBLocation.Default);
    }
	
	// Update is called once per frame
	void Update ()
	{
	    // Reactivating every frame shows the new entry after an arrow press hides the old one.
	    selectAnimal[count].SetActive(true);
	}

    public void RightArrow()
    {
        selectAnimal[count].SetActive(false);
        // Past 3 the index wraps to 0.
        if (count < 3)
        {
            count++;
        }
        else
        {
            count = 0;
        }
        PlayerPrefs.SetInt("SelectedAnimal", count);
        Debug.Log(count);

    }

    public void LeftArrow()
    {
        selectAnimal[count].SetActive(false);
        // From 0 the index wraps back to 3.
        if (count == 0)
        {
            count = 3;
          
        }
        else
        {
         count--;
        }
        PlayerPrefs.SetInt("SelectedAnimal", count);
        Debug.Log(count);
    }
}
