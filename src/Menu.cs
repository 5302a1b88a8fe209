/*
 * Wraps a panel's Animator so the "IsOpen" bool drives opening and closing, stretches the panel to
 * its anchors on Awake, and deactivates itself or a named active object.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
    private Animator _animtor;

    public bool IsOpen
    {
        get { return _animtor.GetBool("IsOpen"); }
        set { _animtor.SetBool("IsOpen", value); }

    }

	public void Awake ()
	{
		_animtor = GetComponent<Animator>();
        //Initialize RectTransform
        RectTransform rectTrans = GetComponent<RectTransform>();
        // Zero offsets make the panel exactly fill its anchor rectangle.
        rectTrans.offsetMin = rectTrans.offsetMax = Vector2.zero;
	}

	public void ResetObject (){
		gameObject.SetActive (false);
	}

	public void DisableObject(string gameObjectName)
	{
		GameObject aux = GameObject.Find (gameObjectName);
		if (aux != null && aux.activeSelf)
		{
			aux.SetActive (false);
		}
	}
}
