/// <summary>
/// Holds the look of a score screen: two colours, a portrait sprite placed at an anchored offset,
/// background and recolour materials, and an array of string lists for joke stats. The constructor
/// fills every field except the colours, which keep their default until set directly.
/// </summary>
public class ScoreScreenOptions
{
    public UnityEngine.Color primaryColor;
    public UnityEngine.Color secondaryColor;
    public UnityEngine.Sprite portraitSprite;
    public UnityEngine.Vector2 portraitOffset;
    public UnityEngine.Material bgMaterial;
    public UnityEngine.Material recolorMaterial;
    public System.Collections.Generic.List<string>[] jokeStats;

    public ScoreScreenOptions(UnityEngine.Sprite s, UnityEngine.Vector2 anchoredPos, UnityEngine.Material bgMat, UnityEngine.Material recolor, System.Collections.Generic.List<string>[] jokeStatsIn)
    {
        this.portraitSprite = s;
        this.portraitOffset = anchoredPos;
        this.bgMaterial = bgMat;
        this.recolorMaterial = recolor;
        this.jokeStats = jokeStatsIn;
    }
}
