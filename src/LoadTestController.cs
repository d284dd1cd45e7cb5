using UnityEngine;
using UnityEngine.UI;
using Fungus;


/// <summary>
/// this should actually be called a load game controller not a load test controller.
/// </summary>
public class LoadTestController : MonoBehaviour
{
    public DadsonaPortrait portrait; // Assigned in editor.

    // Use this for initialization
    void Start()
	{

	}

    // Update is called once per frame
    void Update()
    {

    }

    public void SaveGameState()
	{
        SingletonDad<MainGameController>.Instance.Save();
	}

    public void GameLoaded()
	{
        MainGameController mgc = SingletonDad<MainGameController>.Instance;
        GameState state = mgc.currentGameState;
        // The 1x1 size is a placeholder; LoadImage resizes the texture to the decoded image.
        Texture2D loadedImage = new Texture2D(1, 1, TextureFormat.RGB24, false);
        loadedImage.LoadImage(state.thumbnailByteArray);
        Sprite loadedSprite = Sprite.Create(loadedImage, new Rect(0, 0, loadedImage.width, loadedImage.height), new Vector2(.5f, .5f));
        GameObject canvas = GameObject.Find("LoadThumbTest");
        Image canvasLoadSprite = canvas.GetComponent<Image>();
        canvasLoadSprite.sprite = loadedSprite;


        portrait.BuildFromDTO(state.dadsona);

        // Records which Fungus block to resume from when play begins.
        SingletonDad<MainGameController>.Instance.BlockToLoad = SingletonDad<MainGameController>.Instance.currentGameState.currentDadDate.fungusState.currentBlockName;
    }

    public void BeginPlaying()
	{
        SingletonDad<MainGameController>.Instance.currentGameState.LoadGame();
	}
}
