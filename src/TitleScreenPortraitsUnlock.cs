/*
 * Clears the material on the portrait images of each dad named in the global save's unlocked list,
 * so locked portraits keep their material and unlocked ones fall back to the default.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TitleScreenPortraitsUnlock : MonoBehaviour 
{

	[Header("Dad Sprites")]
	public Image[] BrianSprite;
	public Image[] CraigSprite;
	public Image[] DamienSprite;
	public Image[] HugoSprite;
	public Image[] JosephSprite;
	public Image[] MatSprite;
	public Image[] RobertSprite;

	private Dictionary<string,Image[]> facesMap;
	// Use this for initialization
	void Start () 
	{

		facesMap = new Dictionary<string,Image[]> ();
		facesMap.Add ("Brian",BrianSprite);
		facesMap.Add ("Craig",CraigSprite);
		facesMap.Add ("Damien",DamienSprite);
		facesMap.Add ("Hugo",HugoSprite);
		facesMap.Add ("Joseph",JosephSprite);
		facesMap.Add ("Mat",MatSprite);
		facesMap.Add ("Robert",RobertSprite);


		List<string> unlocked = SingletonDad<MainGameController> .Instance.GlobalSave.PortraitsUnlocked;

		foreach (string name in unlocked)
		{
			// Unknown names are skipped and duplicates just clear the same images again, so
			// neither causes an error.
			if (facesMap.ContainsKey (name))
			{
				foreach (Image i in facesMap[name])
				{
					i.material = null;
				}
			}
		}

	}
}
