/*
 * Builds a fixed two-level lookup from a character key to that character's expression table, then
 * hands those tables out by key. Inside each table, expression names fall into groups. Every name
 * in a group maps to one string that lists the whole group, joined by " AND ", so looking up any
 * member gives the same list of alternatives. All tables are filled in the constructor, and
 * nothing in this class changes them afterward. GetExpressionMap returns the stored dictionaries
 * themselves, and several keys share one table, so a caller's edit to a table shows up under every
 * key that points to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class DadVoiceMap {

	/// <summary>
	/// The outer key is the character key that callers pass to GetExpressionMap, and the inner key
	/// is one expression name. Both levels use the default string comparer, so every lookup is
	/// ordinal and case-sensitive.
	/// </summary>
	private Dictionary<string, Dictionary<string, string>> MapMapper;

	/// <summary>
	/// Every Add in this constructor throws ArgumentException when its key is already present. A
	/// repeated expression name or character key therefore makes construction fail instead of
	/// quietly replacing the earlier entry.
	/// </summary>
	public DadVoiceMap() {
		this.MapMapper = new Dictionary<string, Dictionary<string,string>>();
		
		//Amanda Dictionary
		Dictionary<string,string> AmandaDictionary = new Dictionary<string,string>();
		// A name with no alternatives maps to itself alone ("angry" gives "angry"). That way every
		// entry, grouped or not, has the same value format: a list with one or more names.
		AmandaDictionary.Add("angry", "angry");
		// This starts a two-name group. Both "angrysmile" and "angrysmile2" give "angrysmile AND
		// angrysmile2", so the value does not depend on which member was looked up.
		AmandaDictionary.Add("angrysmile", "angrysmile AND angrysmile2");
		AmandaDictionary.Add("angrysmile2", "angrysmile AND angrysmile2");
		AmandaDictionary.Add("annoyed", "annoyed AND smilennoyed");
		AmandaDictionary.Add("smilennoyed", "annoyed AND smilennoyed");
		// Each member of a group carries the same string, with the names in the same order. When
		// you add a name to a group, update the string on every member, or members of one group
		// will start returning different lists.
		AmandaDictionary.Add("bummed", "bummed AND bummed2 AND puppyeyes");
		AmandaDictionary.Add("bummed2", "bummed AND bummed2 AND puppyeyes");
		AmandaDictionary.Add("puppyeyes", "bummed AND bummed2 AND puppyeyes");
		AmandaDictionary.Add("crying", "crying");
		AmandaDictionary.Add("determined", "determined");
		AmandaDictionary.Add("excited", "excited");
		AmandaDictionary.Add("eyeroll", "eyeroll AND eyerollsmile");
		AmandaDictionary.Add("eyerollsmile", "eyeroll AND eyerollsmile");
		// This is a four-name group. Any of these four keys returns the same four-name string, and
		// the string includes the key that was looked up.
		AmandaDictionary.Add("inquisitive", "inquisitive AND dourquisitive AND sidequisitive AND smilequisitive");
		AmandaDictionary.Add("dourquisitive", "inquisitive AND dourquisitive AND sidequisitive AND smilequisitive");
		AmandaDictionary.Add("sidequisitive", "inquisitive AND dourquisitive AND sidequisitive AND smilequisitive");
		AmandaDictionary.Add("smilequisitive", "inquisitive AND dourquisitive AND sidequisitive AND smilequisitive");
		AmandaDictionary.Add("laugh", "laugh");
		// Group membership comes only from these strings, not from how the names are spelled:
		// "wascrying" shares "neutral"'s list even though the names have nothing in common.
		AmandaDictionary.Add("neutral", "neutral AND wascrying");
		AmandaDictionary.Add("wascrying", "neutral AND wascrying");
		// "neutralquisitive" is a group of its own. It is not in the "neutral" group or the
		// "inquisitive" group, even though its spelling resembles both.
		AmandaDictionary.Add("neutralquisitive", "neutralquisitive");
		AmandaDictionary.Add("sad", "sad AND sad2 AND pouty");
		AmandaDictionary.Add("sad2", "sad AND sad2 AND pouty");
		AmandaDictionary.Add("pouty", "sad AND sad2 AND pouty");
		AmandaDictionary.Add("shiteater", "shiteater");
		AmandaDictionary.Add("shy", "shy");
		// This is the largest group in this table, with six names. Each of the six keys maps to
		// the identical six-name string.
		AmandaDictionary.Add("smile", "smile AND bummed3 AND sidesmile AND sidesmilequisitive AND wascryingsmile AND wascryingsmilequisitive");
		AmandaDictionary.Add("bummed3", "smile AND bummed3 AND sidesmile AND sidesmilequisitive AND wascryingsmile AND wascryingsmilequisitive");
		AmandaDictionary.Add("sidesmile", "smile AND bummed3 AND sidesmile AND sidesmilequisitive AND wascryingsmile AND wascryingsmilequisitive");
		AmandaDictionary.Add("sidesmilequisitive", "smile AND bummed3 AND sidesmile AND sidesmilequisitive AND wascryingsmile AND wascryingsmilequisitive");
		AmandaDictionary.Add("wascryingsmile", "smile AND bummed3 AND sidesmile AND sidesmilequisitive AND wascryingsmile AND wascryingsmilequisitive");
		AmandaDictionary.Add("wascryingsmilequisitive", "smile AND bummed3 AND sidesmile AND sidesmilequisitive AND wascryingsmile AND wascryingsmilequisitive");
		AmandaDictionary.Add("smirk", "smirk");
		AmandaDictionary.Add("surprised", "surprised AND surprangry");
		AmandaDictionary.Add("surprangry", "surprised AND surprangry");
		AmandaDictionary.Add("suspicious", "suspicious AND suspicioussmile");
		AmandaDictionary.Add("suspicioussmile", "suspicious AND suspicioussmile");
		AmandaDictionary.Add("suspicioussmilequisitive", "suspicioussmilequisitive");
		AmandaDictionary.Add("thinking", "thinking");
		AmandaDictionary.Add("thinkingsmirk", "thinkingsmirk");
		AmandaDictionary.Add("tongueout", "tongueout");
		AmandaDictionary.Add("wink", "wink");

		// The table is registered under the exact character key string. Because lookups are
		// case-sensitive, GetExpressionMap only finds it with this spelling and casing.
		this.MapMapper.Add("Amanda", AmandaDictionary);

		//Brian Dictionary
		Dictionary<string,string> BrianDictionary = new Dictionary<string,string>();
		BrianDictionary.Add("bigsmile", "bigsmile");
		BrianDictionary.Add("concerned", "concerned");
		// Each table's groups are independent. Here "thinking" is grouped only with "inquisitive",
		// while in the next table it is grouped with "bashful" and "uncomfortable".
		BrianDictionary.Add("inquisitive", "inquisitive AND thinking");
		BrianDictionary.Add("thinking", "inquisitive AND thinking");
		BrianDictionary.Add("laugh", "laugh");
		BrianDictionary.Add("neutral", "neutral");
		BrianDictionary.Add("shy", "shy");
		BrianDictionary.Add("smile", "smile");
		BrianDictionary.Add("surprised", "surprised");

		this.MapMapper.Add("Brian", BrianDictionary);

		//Craig Dictionary
		Dictionary<string,string> CraigDictionary = new Dictionary<string,string>();
		// This three-name group pairs "thinking" with names that differ from other tables'
		// groupings, which shows again that a name's alternatives depend on which character's
		// table is used.
		CraigDictionary.Add("bashful", "bashful AND thinking AND uncomfortable");
		CraigDictionary.Add("thinking", "bashful AND thinking AND uncomfortable");
		CraigDictionary.Add("uncomfortable", "bashful AND thinking AND uncomfortable");
		CraigDictionary.Add("excited", "excited");
		CraigDictionary.Add("inquisitive", "inquisitive");
		CraigDictionary.Add("laugh", "laugh");
		// "smileyell" is listed as an alternative of "neutral" here, so a lookup of either key
		// returns both names.
		CraigDictionary.Add("neutral", "neutral AND smileyell");
		CraigDictionary.Add("smileyell", "neutral AND smileyell");
		CraigDictionary.Add("sad", "sad");
		CraigDictionary.Add("shy", "shy");
		CraigDictionary.Add("smile", "smile AND bigsmile");
		CraigDictionary.Add("bigsmile", "smile AND bigsmile");
		CraigDictionary.Add("smilequisitive", "smilequisitive");
		CraigDictionary.Add("surprised", "surprised");

		this.MapMapper.Add("Craig", CraigDictionary);

		//Damien Dictionary
		Dictionary<string,string> DamienDictionary = new Dictionary<string,string>();
		// A table can contain many single-name entries, each mapping to itself, next to a few
		// two-name groups.
		DamienDictionary.Add("excited", "excited");
		DamienDictionary.Add("fullsmirk", "fullsmirk AND halfsmirk");
		DamienDictionary.Add("halfsmirk", "fullsmirk AND halfsmirk");
		DamienDictionary.Add("laugh", "laugh");
		DamienDictionary.Add("neutral", "neutral");
		DamienDictionary.Add("resigned", "resigned");
		DamienDictionary.Add("scared", "scared");
		DamienDictionary.Add("shy", "shy AND shy2");
		DamienDictionary.Add("shy2", "shy AND shy2");
		DamienDictionary.Add("smile", "smile AND smilequisitive");
		DamienDictionary.Add("smilequisitive", "smile AND smilequisitive");
		DamienDictionary.Add("smolder", "smolder");
		DamienDictionary.Add("surprised", "surprised");
		DamienDictionary.Add("thinking", "thinking AND inquisitive");
		DamienDictionary.Add("inquisitive", "thinking AND inquisitive");

		// The same table instance is stored under this key and the next two. A lookup with any of
		// the three keys returns one object, and a change made through one is seen through the
		// others.
		this.MapMapper.Add("Damien", DamienDictionary);
		this.MapMapper.Add("DamienNoOne", DamienDictionary);
		this.MapMapper.Add("NormieDamien", DamienDictionary);

		//Hugo and Mr Vega Dictionary
		Dictionary<string,string> HugoDictionary = new Dictionary<string,string>();
		HugoDictionary.Add("angry", "angry");
		HugoDictionary.Add("excited", "excited");
		HugoDictionary.Add("eyebrowraise", "eyebrowraise AND eyebrowsmile");
		HugoDictionary.Add("eyebrowsmile", "eyebrowraise AND eyebrowsmile");
		HugoDictionary.Add("neutral", "neutral AND mouthopen");
		HugoDictionary.Add("mouthopen", "neutral AND mouthopen");
		HugoDictionary.Add("shy", "shy");
		HugoDictionary.Add("smile", "smile AND blushysmile AND closedmouthsmile");
		HugoDictionary.Add("blushysmile", "smile AND blushysmile AND closedmouthsmile");
		HugoDictionary.Add("closedmouthsmile", "smile AND blushysmile AND closedmouthsmile");
		HugoDictionary.Add("surprised", "surprised");
		HugoDictionary.Add("thinking", "thinking AND inquisitive");
		HugoDictionary.Add("inquisitive", "thinking AND inquisitive");
		HugoDictionary.Add("uncomfortable", "uncomfortable AND concerned AND embarrassed");
		HugoDictionary.Add("concerned", "uncomfortable AND concerned AND embarrassed");
		HugoDictionary.Add("embarrassed", "uncomfortable AND concerned AND embarrassed");

		// This table is also shared, by the keys "Hugo" and "MrVega". Both lookups return the same
		// dictionary instance.
		this.MapMapper.Add("Hugo", HugoDictionary);
		this.MapMapper.Add("MrVega", HugoDictionary);

		//Joseph Dictionary
		Dictionary<string,string> JosephDictionary = new Dictionary<string,string>();
		// In this table "shy" is not a standalone entry. It belongs to a five-name group, so
		// looking up "shy" returns all five names, unlike tables where "shy" maps only to itself.
		JosephDictionary.Add("concerned", "concerned AND intenseconcerned AND shy AND resigned AND hidingannoyance");
		JosephDictionary.Add("intenseconcerned", "concerned AND intenseconcerned AND shy AND resigned AND hidingannoyance");
		JosephDictionary.Add("shy", "concerned AND intenseconcerned AND shy AND resigned AND hidingannoyance");
		JosephDictionary.Add("resigned", "concerned AND intenseconcerned AND shy AND resigned AND hidingannoyance");
		JosephDictionary.Add("hidingannoyance", "concerned AND intenseconcerned AND shy AND resigned AND hidingannoyance");
		JosephDictionary.Add("excited", "excited");
		JosephDictionary.Add("inquisitive", "inquisitive AND sidequisitive");
		JosephDictionary.Add("sidequisitive", "inquisitive AND sidequisitive");
		JosephDictionary.Add("laugh", "laugh");
		JosephDictionary.Add("neutral", "neutral AND intenseneutral");
		JosephDictionary.Add("intenseneutral", "neutral AND intenseneutral");
		// This is a seven-name group. Each of the seven keys that follow carries the identical
		// seven-name string.
		JosephDictionary.Add("smile", "smile AND concernedsmirk AND smirk AND smilequisitive AND intensesmile AND intensesmile2 AND intensesmirk");
		JosephDictionary.Add("concernedsmirk", "smile AND concernedsmirk AND smirk AND smilequisitive AND intensesmile AND intensesmile2 AND intensesmirk");
		JosephDictionary.Add("smirk", "smile AND concernedsmirk AND smirk AND smilequisitive AND intensesmile AND intensesmile2 AND intensesmirk");
		JosephDictionary.Add("smilequisitive", "smile AND concernedsmirk AND smirk AND smilequisitive AND intensesmile AND intensesmile2 AND intensesmirk");
		JosephDictionary.Add("intensesmile", "smile AND concernedsmirk AND smirk AND smilequisitive AND intensesmile AND intensesmile2 AND intensesmirk");
		JosephDictionary.Add("intensesmile2", "smile AND concernedsmirk AND smirk AND smilequisitive AND intensesmile AND intensesmile2 AND intensesmirk");
		JosephDictionary.Add("intensesmirk", "smile AND concernedsmirk AND smirk AND smilequisitive AND intensesmile AND intensesmile2 AND intensesmirk");
		JosephDictionary.Add("surprised", "surprised");
		JosephDictionary.Add("thinking", "thinking");
		JosephDictionary.Add("vulnerable", "vulnerable");
		JosephDictionary.Add("wink", "wink AND winksmile");
		JosephDictionary.Add("winksmile", "wink AND winksmile");

		this.MapMapper.Add("Joseph", JosephDictionary);

		//JosephCult Dictionary
		Dictionary<string,string> JosephCultDictionary = new Dictionary<string,string>();
		// This is a separate table under its own key and shares nothing with the "Joseph" table.
		// For example, "hidingannoyance" here belongs to the "disapproving" group, whereas in the
		// "Joseph" table it belongs to the "concerned" group.
		JosephCultDictionary.Add("bored", "bored");
		JosephCultDictionary.Add("dark", "dark");
		JosephCultDictionary.Add("disapproving", "disapproving AND eyeroll AND hidingannoyance");
		JosephCultDictionary.Add("eyeroll", "disapproving AND eyeroll AND hidingannoyance");
		JosephCultDictionary.Add("hidingannoyance", "disapproving AND eyeroll AND hidingannoyance");
		JosephCultDictionary.Add("evilgrin", "evilgrin");
		JosephCultDictionary.Add("halfsmirk", "halfsmirk");
		JosephCultDictionary.Add("morbid", "morbid");
		JosephCultDictionary.Add("oh", "oh");
		JosephCultDictionary.Add("pain", "pain AND vulnerable");
		JosephCultDictionary.Add("vulnerable", "pain AND vulnerable");
		JosephCultDictionary.Add("scarysmile", "scarysmile");
		JosephCultDictionary.Add("sneer", "sneer");
		JosephCultDictionary.Add("wink", "wink");

		this.MapMapper.Add("JosephCult", JosephCultDictionary);

		//Mary Dictionary
		Dictionary<string,string> MaryDictionary = new Dictionary<string,string>();
		MaryDictionary.Add("annoyed", "annoyed AND drunkannoyed");
		MaryDictionary.Add("drunkannoyed", "annoyed AND drunkannoyed");
		MaryDictionary.Add("drunkflirty", "drunkflirty");
		MaryDictionary.Add("eyeroll", "eyeroll");
		MaryDictionary.Add("laugh", "laugh");
		// This is a four-name group. Looking up any of "neutral", "drunkneutral", "drunk" or
		// "pursedlips" gives all four names.
		MaryDictionary.Add("neutral", "neutral AND drunkneutral AND drunk AND pursedlips");
		MaryDictionary.Add("drunkneutral", "neutral AND drunkneutral AND drunk AND pursedlips");
		MaryDictionary.Add("drunk", "neutral AND drunkneutral AND drunk AND pursedlips");
		MaryDictionary.Add("pursedlips", "neutral AND drunkneutral AND drunk AND pursedlips");
		MaryDictionary.Add("sad", "sad AND sideeye");
		MaryDictionary.Add("sideeye", "sad AND sideeye");
		MaryDictionary.Add("shocked", "shocked");
		MaryDictionary.Add("smile", "smile AND eyerollsmile AND smileevil AND smirk");
		MaryDictionary.Add("eyerollsmile", "smile AND eyerollsmile AND smileevil AND smirk");
		MaryDictionary.Add("smileevil", "smile AND eyerollsmile AND smileevil AND smirk");
		MaryDictionary.Add("smirk", "smile AND eyerollsmile AND smileevil AND smirk");

		this.MapMapper.Add("Mary", MaryDictionary);

		//Mat Dictionary
		Dictionary<string,string> MatDictionary = new Dictionary<string,string>();
		MatDictionary.Add("excited", "excited");
		MatDictionary.Add("laugh", "laugh AND laughsmall");
		MatDictionary.Add("laughsmall", "laugh AND laughsmall");
		// In this table "neutral" is grouped with three smile names, so a lookup of "neutral"
		// returns them as alternatives too.
		MatDictionary.Add("neutral", "neutral AND bigsmile AND bigsmilequisitive AND kindasadsmile");
		MatDictionary.Add("bigsmile", "neutral AND bigsmile AND bigsmilequisitive AND kindasadsmile");
		MatDictionary.Add("bigsmilequisitive", "neutral AND bigsmile AND bigsmilequisitive AND kindasadsmile");
		MatDictionary.Add("kindasadsmile", "neutral AND bigsmile AND bigsmilequisitive AND kindasadsmile");
		MatDictionary.Add("sad", "sad AND shy AND shy2 AND shy3 AND kindasad");
		MatDictionary.Add("shy", "sad AND shy AND shy2 AND shy3 AND kindasad");
		MatDictionary.Add("shy2", "sad AND shy AND shy2 AND shy3 AND kindasad");
		MatDictionary.Add("shy3", "sad AND shy AND shy2 AND shy3 AND kindasad");
		MatDictionary.Add("kindasad", "sad AND shy AND shy2 AND shy3 AND kindasad");
		// This is the largest group in the file, with eight names. Each of the eight keys maps to
		// the identical eight-name string.
		MatDictionary.Add("smile", "smile AND smilequisitive AND eyesclosedsmile AND eyebrowrasesmile AND smileside AND tearysmile AND wince AND wincesmile");
		MatDictionary.Add("smilequisitive", "smile AND smilequisitive AND eyesclosedsmile AND eyebrowrasesmile AND smileside AND tearysmile AND wince AND wincesmile");
		MatDictionary.Add("eyesclosedsmile", "smile AND smilequisitive AND eyesclosedsmile AND eyebrowrasesmile AND smileside AND tearysmile AND wince AND wincesmile");
		MatDictionary.Add("eyebrowrasesmile", "smile AND smilequisitive AND eyesclosedsmile AND eyebrowrasesmile AND smileside AND tearysmile AND wince AND wincesmile");
		MatDictionary.Add("smileside", "smile AND smilequisitive AND eyesclosedsmile AND eyebrowrasesmile AND smileside AND tearysmile AND wince AND wincesmile");
		MatDictionary.Add("tearysmile", "smile AND smilequisitive AND eyesclosedsmile AND eyebrowrasesmile AND smileside AND tearysmile AND wince AND wincesmile");
		MatDictionary.Add("wince", "smile AND smilequisitive AND eyesclosedsmile AND eyebrowrasesmile AND smileside AND tearysmile AND wince AND wincesmile");
		MatDictionary.Add("wincesmile", "smile AND smilequisitive AND eyesclosedsmile AND eyebrowrasesmile AND smileside AND tearysmile AND wince AND wincesmile");
		MatDictionary.Add("surprised", "surprised AND surpreyes");
		MatDictionary.Add("surpreyes", "surprised AND surpreyes");
		MatDictionary.Add("thinking", "thinking AND suspicious AND suspicious2 AND inquisitive AND concerned");
		MatDictionary.Add("suspicious", "thinking AND suspicious AND suspicious2 AND inquisitive AND concerned");
		MatDictionary.Add("suspicious2", "thinking AND suspicious AND suspicious2 AND inquisitive AND concerned");
		MatDictionary.Add("inquisitive", "thinking AND suspicious AND suspicious2 AND inquisitive AND concerned");
		MatDictionary.Add("concerned", "thinking AND suspicious AND suspicious2 AND inquisitive AND concerned");

		this.MapMapper.Add("Mat", MatDictionary);

		//Quizzmaster Quinn Dictionary
		Dictionary<string,string> QuinnDictionary = new Dictionary<string,string>();
		// This table is built like the others: two groups of four and five names. No name in it
		// maps to itself alone.
		QuinnDictionary.Add("depressed", "depressed AND depressedsweat AND grief AND griefsweat");
		QuinnDictionary.Add("depressedsweat", "depressed AND depressedsweat AND grief AND griefsweat");
		QuinnDictionary.Add("grief", "depressed AND depressedsweat AND grief AND griefsweat");
		QuinnDictionary.Add("griefsweat", "depressed AND depressedsweat AND grief AND griefsweat");
		QuinnDictionary.Add("happy", "happy AND neutral AND neutralsweat AND smile AND smilesweat");
		QuinnDictionary.Add("neutral", "happy AND neutral AND neutralsweat AND smile AND smilesweat");
		QuinnDictionary.Add("neutralsweat", "happy AND neutral AND neutralsweat AND smile AND smilesweat");
		QuinnDictionary.Add("smile", "happy AND neutral AND neutralsweat AND smile AND smilesweat");
		QuinnDictionary.Add("smilesweat", "happy AND neutral AND neutralsweat AND smile AND smilesweat");

		// The registration key here is "QuizzmasterQuinn", not the shorter name used for the local
		// variable. Callers must pass this exact string.
		this.MapMapper.Add("QuizzmasterQuinn", QuinnDictionary);

		//Robert Dictionary
		Dictionary<string,string> RobertDictionary = new Dictionary<string,string>();
		// In this table "laugh" and "drunklaugh" share one group, so either key returns both.
		RobertDictionary.Add("angry", "angry");
		RobertDictionary.Add("disgusted", "disgusted AND stern");
		RobertDictionary.Add("stern", "disgusted AND stern");
		RobertDictionary.Add("drunk", "drunk");
		RobertDictionary.Add("drunklaugh", "drunklaugh AND laugh");
		RobertDictionary.Add("laugh", "drunklaugh AND laugh");
		RobertDictionary.Add("excited", "excited");
		RobertDictionary.Add("flirty", "flirty");
		RobertDictionary.Add("inquisitive", "inquisitive AND thinking");
		RobertDictionary.Add("thinking", "inquisitive AND thinking");
		RobertDictionary.Add("neutral", "neutral");
		RobertDictionary.Add("shy", "shy AND anxious AND concerned AND concernedmouth AND anxious");
		RobertDictionary.Add("anxious", "shy AND anxious AND concerned AND concernedmouth AND anxious");
		RobertDictionary.Add("concerned", "shy AND anxious AND concerned AND concernedmouth AND anxious");
		RobertDictionary.Add("concernedmouth", "shy AND anxious AND concerned AND concernedmouth AND anxious");
		// This is a three-name group. Each key carries the same three-name string.
		RobertDictionary.Add("smile", "smile AND smilequisitive AND drunkmile");
		RobertDictionary.Add("smilequisitive", "smile AND smilequisitive AND drunkmile");
		RobertDictionary.Add("drunkmile", "smile AND smilequisitive AND drunkmile");
		RobertDictionary.Add("surprised", "surprised AND surpreyes");
		RobertDictionary.Add("surpreyes", "surprised AND surpreyes");

		this.MapMapper.Add("Robert", RobertDictionary);

		//Saul Dictionary
		Dictionary<string,string> SaulDictionary = new Dictionary<string,string>();
		// These keys are capitalized, and one contains spaces. Because lookups are case-sensitive,
		// "inquisitive" is not found in this table; only "Inquisitive" is.
		SaulDictionary.Add("Inquisitive", "Inquisitive");
		SaulDictionary.Add("Neutral", "Neutral");
		SaulDictionary.Add("Surprised", "Surprised");
		SaulDictionary.Add("What the Hell", "What the Hell");

		this.MapMapper.Add("Saul", SaulDictionary);

		//Val Dictionary
		Dictionary<string,string> ValDictionary = new Dictionary<string,string>();
		ValDictionary.Add("eyesnarrow", "eyesnarrow");
		// "mouth" shares "neutral"'s two-name list. The other three names in this table map only
		// to themselves.
		ValDictionary.Add("neutral", "neutral AND mouth");
		ValDictionary.Add("mouth", "neutral AND mouth");
		ValDictionary.Add("smile", "smile");
		ValDictionary.Add("smirk", "smirk");

		this.MapMapper.Add("Val", ValDictionary);
	}

	//Public function
	public Dictionary<string, string> GetExpressionMap(string characterName) {
		// This uses the dictionary indexer. An unknown character key throws KeyNotFoundException,
		// a null key throws ArgumentNullException, and there is no fallback table. The stored
		// dictionary is returned as is, so writes to it change what every later call sees,
		// including calls made with alias keys.
		return this.MapMapper[characterName];
	}
}
