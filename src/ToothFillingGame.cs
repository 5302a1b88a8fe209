/*
 * Drags this object with the pointer and counts trigger hits on star objects, which must be
 * entered in order from Star1 to Star6 during one press. Each correct star is dimmed and recorded
 * in lastColliderName. Entering Star6 right after Star5 wins: the hint stops and a coroutine plays
 * the filling animation, marks the active item done in HoldItemOverItem, updates LevelManager
 * phase progress and tells the parent ItemGame. Skipping ahead or releasing the button resets the
 * count and restores every star. A release also brings the hint back after three seconds, and it
 * then repeats every seven.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ToothFillingGame : MonoBehaviour
{
    public string lastColliderName;

    public GameObject[] stars;

    public int starsCollected;

    public Animator fillingAnimationHolder;

    private bool gameWon;

    public GameObject closeButtonFinishedAnimationHolder;

    private bool isHoldingFingerDown;

    public Image holeInToothImageHolder;

    public Button closeFillingWindowButton;

    public HoldItemOverItem itemForThisGame;

    public GameObject tutorialHolder;

    private void Awake()
    {
        lastColliderName = string.Empty;
        gameWon = false;
        starsCollected = 0;
        isHoldingFingerDown = false;
    }

    /// <summary>
    /// Reuses Awake so that each time the window is enabled a fresh round starts.
    /// </summary>
    private void OnEnable()
    {
        Awake();
    }

    private IEnumerator ItemDragingFix()
    {
        itemForThisGame.GetComponent<ItemDragScript>().enabled = true;
        yield return new WaitForSeconds(1f);
        itemForThisGame.GetComponent<ItemDragScript>().enabled = false;
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Star")
        {
            // A branch accepts a star only if it directly follows the last accepted one. For
            // example, entering Star3 right after Star1 skips these branches and goes to the reset
            // check.
            if (lastColliderName == string.Empty && coll.name == "Star1")
            {
                starsCollected++;
                lastColliderName = "Star1";
                coll.GetComponent<CanvasGroup>().alpha = 0.5f;
                SoundManager.PlaySound("FruitInBlenderSound");
            }
            else if (lastColliderName == "Star1" && coll.name == "Star2")
            {
                starsCollected++;
                lastColliderName = "Star2";
                coll.GetComponent<CanvasGroup>().alpha = 0.5f;
                SoundManager.PlaySound("FruitInBlenderSound");
            }
            else if (lastColliderName == "Star2" && coll.name == "Star3")
            {
                starsCollected++;
                lastColliderName = "Star3";
                coll.GetComponent<CanvasGroup>().alpha = 0.5f;
                SoundManager.PlaySound("FruitInBlenderSound");
            }
            else if (lastColliderName == "Star3" && coll.name == "Star4")
            {
                starsCollected++;
                lastColliderName = "Star4";
                coll.GetComponent<CanvasGroup>().alpha = 0.5f;
                SoundManager.PlaySound("FruitInBlenderSound");
            }
            else if (lastColliderName == "Star4" && coll.name == "Star5")
            {
                starsCollected++;
                lastColliderName = "Star5";
                coll.GetComponent<CanvasGroup>().alpha = 0.5f;
                SoundManager.PlaySound("FruitInBlenderSound");
            }
            else if (lastColliderName == "Star5" && coll.name == "Star6")
            {
                // Star6 sets gameWon but does not raise starsCollected, so the count stays at 5.
                // gameWon then stops movement and the release reset in Update.
                gameWon = true;
                coll.GetComponent<CanvasGroup>().alpha = 0.5f;
                isHoldingFingerDown = false;
                CancelInvoke("ShowTutorial");
                tutorialHolder.SetActive(false);
                SoundManager.PlaySound("FruitInBlenderSound");
                StartCoroutine(CloseToothFillingPopup());
            }
            else if (!gameWon && starsCollected < int.Parse(coll.name.Split('r')[1]))
            {
                lastColliderName = string.Empty;
                // Clearing the flag stops the drag until the next press.
                isHoldingFingerDown = false;
                starsCollected = 0;
                SoundManager.PlaySound("WrongFruitInBlenderSound");
                for (int i = 0; i < stars.Length; i++)
                {
                    stars[i].GetComponent<CanvasGroup>().alpha = 1f;
                }
            }
        }
    }

    private IEnumerator CloseToothFillingPopup()
    {
        closeFillingWindowButton.interactable = false;
        yield return new WaitForSeconds(1f);
        // The CariesPS child is destroyed before the explode animation plays.
        Destroy(fillingAnimationHolder.transform.Find("CariesPS").gameObject);
        fillingAnimationHolder.Play("CariesExplode", 0, 0f);
        // Marks the itemsDone slot whose index is the position of activeGameobject in targetItems.
        itemForThisGame.itemsDone[itemForThisGame.targetItems.IndexOf(itemForThisGame.activeGameobject)] = true;
        if (itemForThisGame.CheckIfAllItemsAreFinished())
        {
            // The phase counter goes up only once every item of this tool is finished.
            LevelManager.levelManager.phaseQuestsCompleted[LevelManager.levelManager.currentPhase]++;
            itemForThisGame.finishedUsingItemMarkHolder.GetComponent<Animator>().Play("ItemDoneAnimation", 0, 0f);
            if (LevelManager.levelManager.CheckIfPhaseIsFinished())
            {
                LevelManager.levelManager.successParticleHolder.GetComponent<ParticleSystem>().Play();
            }
        }
        holeInToothImageHolder.enabled = false;
        // Adding the earlier wait, the close button stays disabled for three seconds in total.
        yield return new WaitForSeconds(2f);
        closeFillingWindowButton.interactable = true;
        closeButtonFinishedAnimationHolder.SetActive(true);
        transform.parent.GetComponent<ItemGame>().GameFinished();
    }

    public void ShowTutorial()
    {
        tutorialHolder.SetActive(true);
        tutorialHolder.transform.GetChild(0).GetComponent<Animator>().Play("ShowHint", 0, 0f);
        // Reschedules itself, so the hint repeats every seven seconds until a press or a win
        // cancels it.
        Invoke("ShowTutorial", 7f);
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            isHoldingFingerDown = true;
            CancelInvoke("ShowTutorial");
            tutorialHolder.SetActive(false);
        }
        if (Input.GetMouseButton(0) && !gameWon && isHoldingFingerDown)
        {
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0) && !gameWon)
        {
            isHoldingFingerDown = false;
            // Each release before a win schedules the hint again three seconds later.
            Invoke("ShowTutorial", 3f);
            lastColliderName = string.Empty;
            SoundManager.PlaySound("WrongFruitBlenderedSound");
            for (int i = 0; i < stars.Length; i++)
            {
                stars[i].GetComponent<CanvasGroup>().alpha = 1f;
            }
            starsCollected = 0;
        }
    }
}
