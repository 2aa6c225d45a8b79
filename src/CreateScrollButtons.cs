/*
 * Builds the scrollable song list. FillButtonList keeps the songs of one category, turns each into
 * a SongView with a name, price and three star sprites, and then rebuilds the buttons. Each button
 * is placed one row lower than the last, with a row height worked out from the prefab and the
 * canvas scale. A click opens the difficulty screen for an owned song or the buy screen otherwise.
 * VerifyPosition briefly clamps the scroll when the list has drifted out of range.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

/// <summary>
/// Display data for one list row, built from a SongModel.
/// </summary>
[System.Serializable]
public class SongView
{
  public int id;
  public string name;
  public string percentage;
  public Sprite star1;
  public Sprite star2;
  public Sprite star3;
  public int price;
}

public class CreateScrollButtons : MonoBehaviour
{
  public const float STARTING_Y_POSITION = 0f;
  public const float Y_DELTA = 75f;
  /// <summary>
  /// Extra gap added below each button's scaled height.
  /// </summary>
  public const float Y_SPACE = 15f;
  
  public GameObject songButton;
  public Transform contentPanel;
  List<SongView> songViewList;
  private Sprite[] stars;
  public Sprite[] textures;
  private AudioSource clickSoundSource;

  /// <summary>
  /// Running downward offset for the next button; reset to zero on every rebuild.
  /// </summary>
  float yPosition = 0f;

  float yDelta = Y_DELTA;

  public void Awake()
  {
    // Index 0 marks an earned star and index 1 an unearned one, going by how FillButtonList uses
    // them.
    stars = Resources.LoadAll<Sprite>("SongStars");
    clickSoundSource = gameObject.AddComponent <AudioSource>();
    clickSoundSource.clip = Resources.Load("MenuSounds/Button1") as AudioClip;
  }  

  public void FillButtonList(List<SongModel> songModels, int category)
  {
    
    //calculute yDelta using songButton prefab size and canvas scale factor on runtime
    yDelta = songButton.GetComponent<RectTransform>().rect.height 
      * GameObject.FindObjectOfType<Canvas>().scaleFactor + Y_SPACE;

    songViewList = new List<SongView>();
   
    foreach(SongModel model in songModels)
    {
      if (model.Category == category)
      {
          SongView songView = new SongView();
          songView.id = model.Id;
          songView.name = model.Name + " - " + model.Author;
          songView.percentage = model.Percentage.ToString() + "%";
          songView.price = model.Price;
          // Example: 2 stars gives star1 and star2 sprite 0 and star3 sprite 1. Any value other
          // than 1, 2 or 3, 0 included, shows three sprite-1 stars.
          if (model.Stars == 3) 
          {
             songView.star3 = stars[0];
             songView.star2 = stars[0];
             songView.star1 = stars[0];
          } 
          else if (model.Stars == 2) 
          {
             songView.star3 = stars[1];
             songView.star2 = stars[0];
             songView.star1 = stars[0];
          } 
          else if (model.Stars == 1) 
          {
             songView.star3 = stars[1];
             songView.star2 = stars[1];
             songView.star1 = stars[0];
          } else 
          {
             songView.star3 = stars[1];
             songView.star2 = stars[1];
             songView.star1 = stars[1];
          }
          songViewList.Add(songView);
      }
    }
    GenerateButtons();
  }

    private void GenerateButtons() {
        // Buttons from the last rebuild are found by the tag set below and removed before the new
        // list is drawn.
        GameObject[] songButtons = GameObject.FindGameObjectsWithTag("song-button"); 
        foreach(GameObject item in songButtons)
        {
          Destroy(item.gameObject);
        }
        
        yPosition = STARTING_Y_POSITION;
        List<int> playerSongs = PaymentVariables.GetPlayerSongs();

        foreach(SongView songView in songViewList)
        {
            GameObject newButton = Instantiate(songButton) as GameObject;

            SongButton button = newButton.GetComponent<SongButton>();
            // The button background is picked by piano version from the textures array.
            button.GetComponentInParent<Image>().sprite = textures[PianoTouchScript.version];
            button.nameLabel.text = songView.name;
            button.price.text = songView.price.ToString();
            
            // Owned songs hide the lock and price; songs not yet owned hide their stars instead.
            if(playerSongs.Contains(songView.id))
            {
              button.locked.enabled = false;
              button.price.enabled = false;
              button.priceIcon.enabled = false;
            }
            else
            {
              button.star1field.enabled = false;
              button.star2field.enabled = false;
              button.star3field.enabled = false;
            }
            button.star1field.sprite = songView.star1;
            button.star2field.sprite = songView.star2;
            button.star3field.sprite = songView.star3;
            AddListener(button.button, songView.id);
            // Passing false keeps the prefab's local layout under the content panel rather than
            // its world position.
            newButton.transform.SetParent(contentPanel, false);

            // Example: with yDelta 105 the rows sit 0, 105 and 210 units below the first button's
            // position.
            Vector3 newPos = newButton.transform.position;
            newPos.y -= yPosition;
            yPosition += yDelta;
            newButton.transform.position = newPos;
            
            //adicionando tag aos botoes
            newButton.tag = "song-button";
			 	button.enabled = false;
        }

    }

    private void AddListener(Button button, int id)
    {
      // Each call captures its own id argument, so every button plays the song it was built for.
      button.onClick.AddListener( () => { 
		    PlaySong(id);
        
      });
    }

    private void PlaySong(int songId) {
	    clickSoundSource.Play();

        // Ownership is checked again at click time, so a song bought after the list was built
        // opens directly.
        List<int> playerSongs = PaymentVariables.GetPlayerSongs();
        
        if (playerSongs.Contains(songId)) {
			SongVariables.currentSongId = songId;
            Application.LoadLevel("DifficultyScene");
        }else {
			// These statics tell the buy screen which product to show before it loads.
			BuyMenuButtonHandler.productId = songId;
			BuyMenuButtonHandler.isThatASong = true;
			Application.LoadLevel("BuyScene");
		}
    }

    /// <summary>
    /// Finds the highest and lowest world y among the child song buttons. If the top is below the
    /// start line or the bottom above 250, it switches the ScrollRect to Clamped and then back to
    /// Elastic after half a second. With no buttons both values are 0, so nothing changes.
    /// </summary>
    public void VerifyPosition()
    {
      SongButton[] buttons = gameObject.GetComponentsInChildren<SongButton>();
      float topY = buttons.Where(a => a.gameObject.transform.position.y == buttons.Max(b => b.gameObject.transform.position.y)).
        Select(c => c.gameObject.transform.position.y).FirstOrDefault(); 

      float bottomY = buttons.Where(a => a.gameObject.transform.position.y == buttons.Min(b => b.gameObject.transform.position.y)).
        Select(c => c.gameObject.transform.position.y).FirstOrDefault(); 

      if (topY < STARTING_Y_POSITION || bottomY > 250f ) {
        gameObject.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Clamped;
        StartCoroutine(ChangeMovementType());
      }
    }

    IEnumerator ChangeMovementType() {
        yield return new WaitForSeconds(0.5f);
        gameObject.GetComponent<ScrollRect>().movementType = ScrollRect.MovementType.Elastic;
    }
}
