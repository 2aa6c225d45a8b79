/*
 * Drives the song menu screen. On load it starts the main panel's slide-in animation, attaches a
 * click sound and shows the player's cash. Each button handler plays that click before acting. The
 * back handler loads the guitar scene. Each category handler looks up the category controller by
 * object name and passes it a fixed index from 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class SongsMenuButtonHandler : MonoBehaviour {
    private AudioSource clickSoundSource;

    public void Awake()
    {
        GameObject.FindGameObjectWithTag("main-panel").GetComponent<Animator>().SetTrigger("MenuSlideIn");

        // The AudioSource is created here at runtime, so every button handler relies on Awake
        // having run first.
        clickSoundSource = gameObject.AddComponent<AudioSource>();
        clickSoundSource.clip = Resources.Load("MenuSounds/Button1") as AudioClip;


        // sets the player's cash value
        GameObject.Find("Cash").GetComponent<Text>().text = PaymentVariables.GetPlayersCash().ToString();
    }

    public void BackButton() {
        clickSoundSource.Play();
        Application.LoadLevel("GuitarScene");
    }

    public void Category0Button() {
        clickSoundSource.Play();
        CategoryController categoryController = GameObject.Find("CategoryController").GetComponent<CategoryController>();
        categoryController.changeCategory(0);
    }

    public void Category1Button() {
        clickSoundSource.Play();
        CategoryController categoryController = GameObject.Find("CategoryController").GetComponent<CategoryController>();
        categoryController.changeCategory(1);
    }

    public void Category2Button() {
        clickSoundSource.Play();
        CategoryController categoryController = GameObject.Find("CategoryController").GetComponent<CategoryController>();
        categoryController.changeCategory(2);
    }

    public void Category3Button() {
        clickSoundSource.Play();
        CategoryController categoryController = GameObject.Find("CategoryController").GetComponent<CategoryController>();
        categoryController.changeCategory(3);
    }

    public void SliderBar() {

    }

}
