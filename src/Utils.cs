/*
 * Static helpers for the save folder, save loading, cleaning file names, and building lookup
 * tables that turn text such as names, operators and facing words into Fungus objects and enums.
 * Load reads a GameState with BinaryFormatter through SaveBinder, which admits only listed types.
 * The Fill*Map helpers key each dictionary by name, so Dictionary.Add throws ArgumentException on
 * a duplicate name. The block helpers create and place Fungus blocks in a flowchart.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Fungus;
using System;

public static class Utils {

	public static string[] DAD_NAMES = new string[7] {
		"Brian", "Craig", "Damien", "Hugo", "Joseph", "Mat", "Robert"
	};

	public static readonly int DatesPerDad = 3;

	public static string SAVE_ROOT_PATH { 
		get { 
			// The Saves folder sits next to the data folder, one level above Application.dataPath.
			return Application.dataPath + "/../Saves"; 
		}
	}

	public static T FindInactive<T>(Transform t, string _name) where T : MonoBehaviour {
		// Passing true includes inactive children. The first component whose GameObject name
		// matches wins, or null is returned.
		T[] arr = t.GetComponentsInChildren<T>(true);
		for (int i=0;i<arr.Length;i++) {
			if (arr[i].name == _name)
				return arr[i];
		}
		return null;
	}

	public static string CombinePath(params string[] directories)
	{
		// Needs at least two parts, because fewer make the index throw. Path.Combine drops
		// everything before a later part that is rooted.
		string combinedPath = Path.Combine(directories[0], directories[1]);
		for(int i = 2; i < directories.Length; i++)
		{
			combinedPath = Path.Combine(combinedPath, directories[i]);
		}
		return combinedPath;
	}

	public static string ScrubStringForFileSystem(string illegal)
	{
		// Both invalid-character sets are joined. Characters that appear in both just run a second
		// Replace that changes nothing.
		string regexsearch = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
		foreach(char c in regexsearch)
		{
			illegal=illegal.Replace(c.ToString(), string.Empty);
		}
		return illegal;
	}

	public static string ScrubStringForFileSystemAndLetters(string illegal)
	{
		illegal = ScrubStringForFileSystem(illegal);
		string result = string.Empty; 
		foreach(char c in illegal)
		{
			// Only letters and digits survive, so "Ab-c 1!" becomes "Abc1".
			if(char.IsLetter(c) || char.IsNumber(c))
			{
				result += c;
			}
		}
		return result;
	}

	/// <summary>
	/// Lets the formatter read only the types a save file holds (the game's save classes and the
	/// System collections they use) and refuses any other type a file names.
	/// </summary>
	public class SaveBinder : SerializationBinder {
		/// <summary>
		/// Generic definitions are listed, so any constructed type built from them passes when
		/// every type argument passes too.
		/// </summary>
		static readonly HashSet<Type> SaveTypes = new HashSet<Type> {
			typeof(GameState), typeof(GlobalSave), typeof(Dadsona), typeof(PartDTO), typeof(DateHistory), typeof(DateInfo),
			typeof(DatePoints), typeof(FungusGameState), typeof(ActorState), typeof(SerializableVector3), typeof(SerializableQuaternion),
			typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(EqualityComparer<>).Assembly.GetType("System.Collections.Generic.GenericEqualityComparer`1"),
			typeof(string), typeof(int), typeof(float)
		};

		public override Type BindToType(string assemblyName, string typeName) {
			// The assembly-qualified name is resolved. A name that does not resolve gives null and
			// is refused like a type that is not listed.
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if (type == null || !Allowed(type))
				throw new SerializationException("A save file may not hold type " + typeName);
			return type;
		}

		static bool Allowed(Type type) {
			// Arrays are judged by their element type, so int[] passes and arrays of any unlisted
			// type fail.
			if (type.IsArray)
				return Allowed(type.GetElementType());
			if (type.IsGenericType)
				return SaveTypes.Contains(type.GetGenericTypeDefinition()) && Array.TrueForAll(type.GetGenericArguments(), Allowed);
			return SaveTypes.Contains(type);
		}
	}

	public static GameState Load(string _path) {
		// A missing file gives null, and LoadGameMenu adds that null to its list as it stands.
		if (File.Exists (_path)) { 
			BinaryFormatter bf = new BinaryFormatter ();
			bf.Binder = new SaveBinder ();
			using (FileStream file = File.Open(_path, FileMode.Open))
				return (GameState)bf.Deserialize(file);
		} 
		return null;
	}

	public static Flowchart GetFlowchart ()
	{
		FungusState state = GameObject.FindObjectOfType<FungusState> ();

		// A hidden FungusState object is made on demand and stays in the scene, so later calls
		// find it.
		if (state == null) {
			GameObject go = new GameObject ("_FungusState");
			go.hideFlags = HideFlags.HideInHierarchy;
			state = go.AddComponent<FungusState>();
		}

		return state.SelectedFlowchart;
	}

	public static Block CreateBlock (Flowchart flowchart, Vector2 position)
	{
		Block block = flowchart.CreateBlock (position);
		flowchart.SelectedBlock = block;
		flowchart.ClearSelectedCommands ();
		return block;
	}

	public static Dictionary<string,Block> FillCreateBlockMap(Flowchart flowchart, Dictionary<string,Knot> knotMap)
	{
		int x = 0;
		int y = 0;

		Dictionary<string,Block> knotBlockMap = new Dictionary<string,Block> ();
		foreach (KeyValuePair<string,Knot> entry in knotMap) {
			// Blocks are laid out left to right, 130 units apart, in dictionary order, with the
			// row set by depth times 80. For example, the third knot at depth 2 lands at (260,
			// 160).
			y = entry.Value.depth * 80;
			Vector2 pos = new Vector2((float)x, (float)y);
			Block block = Utils.CreateBlock (flowchart, pos);
			x += 130;
			block.BlockName = entry.Value.key;
			// Blocks are keyed by the name just assigned, so two knots with the same key make Add
			// throw.
			knotBlockMap.Add (block.BlockName, block);
		}
		return knotBlockMap;
	}

	public static Dictionary<string,Block> FillBlockMap (Flowchart flowchart)
	{
		Dictionary<string,Block> map = new Dictionary<string,Block> ();
		Block[] test = flowchart.GetComponents<Block> ();
		Block[] test2 = flowchart.GetComponents<Block> ();
		foreach (Block block in test2) {
			map.Add (block.BlockName, block);
		}
		return map;
	}

	public static Dictionary<string,Character> FillCharacterMap()
	{
		Dictionary<string,Character> map = new Dictionary<string,Character> ();
		Character[] test = GameObject.FindObjectsOfType<Character> ();
		foreach (Character character in test) {
			map.Add (character.name, character);
		}
		return map;
	}

	public static Dictionary<string,View> FillViewMap()
	{
		Dictionary<string,View> map = new Dictionary<string,View> ();
		View[] test = GameObject.FindObjectsOfType<View> ();
		foreach (View view in test) {
			map.Add (view.name, view);
		}
		return map;		
	}

	public static Dictionary<string,RectTransform> FillStageDirectionMap()
	{
		Dictionary<string,RectTransform> map = new Dictionary<string,RectTransform> ();
		Stage stage = GameObject.FindObjectOfType<Stage> ();
		// Needs a Stage in the scene, and every position keyed by its GameObject name.
		foreach (RectTransform pos in stage.Positions) {
			map.Add (pos.name, pos);
		}
		return map;
	}

	/// <summary>
	/// Several spellings map to each direction. Here "&lt;" and "&gt;" mean Left and Right, while
	/// FillConditionalMap gives them their comparison meaning in a separate table.
	/// </summary>
	public static Dictionary<string,FacingDirection> FillFacingMap()
	{
		Dictionary<string,FacingDirection> map = new Dictionary<string,FacingDirection> ();
		map.Add ("Left", FacingDirection.Left);
		map.Add ("Right", FacingDirection.Right);
		map.Add ("None", FacingDirection.None);
		map.Add ("left", FacingDirection.Left);
		map.Add ("right", FacingDirection.Right);
		map.Add ("none", FacingDirection.None);
		map.Add ("L", FacingDirection.Left);
		map.Add ("R", FacingDirection.Right);
		map.Add ("N", FacingDirection.None);
		map.Add ("<", FacingDirection.Left);
		map.Add (">", FacingDirection.Right);

		return map;
	}

	public static Dictionary<string,CompareOperator> FillConditionalMap()
	{
		Dictionary<string,CompareOperator> map = new Dictionary<string,CompareOperator> ();
		map.Add ("==", CompareOperator.Equals);
		map.Add ("!=", CompareOperator.NotEquals);
		map.Add ("<", CompareOperator.LessThan);
		map.Add (">", CompareOperator.GreaterThan);
		map.Add ("<=", CompareOperator.LessThanOrEquals);
		map.Add (">=", CompareOperator.GreaterThanOrEquals);
		return map;
	}

	public static Dictionary<string,StageDisplayType> FillStageDisplayTypeMap()
	{
		Dictionary<string,StageDisplayType> map = new Dictionary<string,StageDisplayType> ();
		map.Add ("Show", StageDisplayType.Show);
		map.Add ("Hide", StageDisplayType.Hide);
		map.Add ("show", StageDisplayType.Show);
		map.Add ("hide", StageDisplayType.Hide);
		return map;
	}

	public static Dictionary<string,Variable> FillVariableMap(Flowchart flowchart)
	{
		Dictionary<string,Variable> map = new Dictionary<string,Variable> ();
		Variable[] test = flowchart.GetComponents<Variable> ();
		foreach (Variable var in test) {
			map.Add (var.Key, var);
		}	
		return map;
	}

	/// <summary>
	/// An extension method that logs every pair. A null dictionary logs a note and returns, and an
	/// empty one logs only its note.
	/// </summary>
	public static void LogStringToObjDictionary<T>(this Dictionary<string,T> myDictionary)
	{
		if (myDictionary == null)
		{
			Debug.Log("The dictionary you passed in is NULL");
			return;
		}

		if (myDictionary.Count==0)
		{
			Debug.Log("The dictionary you passed in has 0 keys");

		}

		if (myDictionary.Count>0)
		{
			Debug.Log("==============DICTIONARY======================");

			foreach (KeyValuePair<string,T> kvp in myDictionary)
			{
				Debug.Log("Key :"+kvp.Key+" => "+kvp.Value);
			}

			Debug.Log("====================================");

		}
	}

	public static bool intToBool(this int intIn)
	{
		// Only positive values are true; zero and negative values give false. boolToInt maps back
		// to 1 or 0.
		return intIn > 0;
	}

	public static int boolToInt(bool boolIn)
	{
		return boolIn ? 1 : 0;
	}
}
