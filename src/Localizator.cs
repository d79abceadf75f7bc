/*
 * Holds a static table of UI strings, keyed first by their English text and then by
 * SystemLanguage, and returns the text for the device language. The static constructor fills the
 * table before any member is used, so AddString and GetString always find it built. A lookup falls
 * back to the English entry when the language is missing. It throws when the key itself is
 * missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Localizator {

	/// <summary>
	/// Used when the requested language has no entry; every key that InitStrings adds has an
	/// English entry, so the fallback finds one for them.
	/// </summary>
	static SystemLanguage defaultLanguage = SystemLanguage.English;
	/// <summary>
	/// The outer key is the source text, which is also the English wording; the inner map gives the
	/// text for each language.
	/// </summary>
	static Dictionary<string, Dictionary<SystemLanguage,string>> strings;

	static Localizator() {
		InitStrings();
	}

	private static void InitStrings() {
		// English rows pass string.Empty, so AddString stores the key itself; GetString("Play",
		// English) therefore returns "Play".
		strings = new Dictionary<string, Dictionary<SystemLanguage,string>>();
		AddString("Play",string.Empty,SystemLanguage.English);
		AddString("Play","Играть",SystemLanguage.Russian);
		AddString("Play","プレー",SystemLanguage.Japanese);
		AddString("Play","Play",SystemLanguage.German);
		AddString("Play","Gioca",SystemLanguage.Italian);
		AddString("Play","Juega",SystemLanguage.Spanish);
		AddString("Play","Joga",SystemLanguage.Portuguese);
		AddString("Loading...",string.Empty,SystemLanguage.English);
		AddString("Loading...","Загрузка...",SystemLanguage.Russian);
		AddString("Loading...","ローディング...",SystemLanguage.Japanese);
		AddString("Loading...","Laden...",SystemLanguage.German);
		AddString("Loading...","Caricamento...",SystemLanguage.Italian);
		AddString("Loading...","Cargar...",SystemLanguage.Spanish);
		AddString("Loading...","Carregamento...",SystemLanguage.Portuguese);
		AddString("Single player",string.Empty,SystemLanguage.English);
		AddString("Single player","Один игрок",SystemLanguage.Russian);
		AddString("Single player","シングルプレイ",SystemLanguage.Japanese);
		AddString("Single player","Einzelspieler",SystemLanguage.German);
		AddString("Single player","Giocatore Singolo",SystemLanguage.Italian);
		AddString("Single player","Un jugador",SystemLanguage.Spanish);
		AddString("Single player","Um Jogador",SystemLanguage.Portuguese);
		AddString("Multiplayer",string.Empty,SystemLanguage.English);
		AddString("Multiplayer","Сетевая игра",SystemLanguage.Russian);
		AddString("Multiplayer","マルチプレイ",SystemLanguage.Japanese);
		AddString("Multiplayer","Mehrspieler",SystemLanguage.German);
		AddString("Multiplayer","Multiplayer",SystemLanguage.Italian);
		AddString("Multiplayer","Multijugador",SystemLanguage.Spanish);
		AddString("Multiplayer","Multiplayer",SystemLanguage.Portuguese);
		AddString("You won!",string.Empty,SystemLanguage.English);
		AddString("You won!","Вы победили!",SystemLanguage.Russian);
		AddString("You won!","勝った!",SystemLanguage.Japanese);
		AddString("You won!","Gewonnen!",SystemLanguage.German);
		AddString("You won!","Hai Vinto!",SystemLanguage.Italian);
		AddString("You won!","¡Ganaste!",SystemLanguage.Spanish);
		AddString("You won!","Você Ganhou!",SystemLanguage.Portuguese);
		AddString("Game Over!",string.Empty,SystemLanguage.English);
		AddString("Game Over!","Игра окончена!",SystemLanguage.Russian);
		AddString("Game Over!","ゲームオーバー!",SystemLanguage.Japanese);
		AddString("Game Over!","Das Spiel ist aus!",SystemLanguage.German);
		AddString("Game Over!","Game Over!",SystemLanguage.Italian);
		AddString("Game Over!","Game Over!",SystemLanguage.Spanish);
		AddString("Game Over!","Game Over!",SystemLanguage.Portuguese);
	}

	/// <summary>
	/// An empty str means the key is used as the text. Adding the same key and language twice
	/// throws ArgumentException from Dictionary.Add.
	/// </summary>
	public static void AddString(string type, string str = "", SystemLanguage language = SystemLanguage.English) {
		if (str==string.Empty) {
			str=type;
		}
		if (!strings.ContainsKey(type)) {
			strings.Add(type, new Dictionary<SystemLanguage, string>());
		}
		strings[type].Add(language,str);
	}

	public static string GetString(string str) {
		// Uses Application.systemLanguage; on a device whose language has no entry, such as
		// French, "Play" falls back to the English text.
		return GetString(str, Application.systemLanguage);
	}
	public static string GetString(string str, SystemLanguage language) {
		// A key that has entries but none for the requested language or English would make the
		// fallback indexer throw KeyNotFoundException.
		if (strings.ContainsKey(str)) {
			if (strings[str].ContainsKey(language)) {
				return strings[str][language];
			} else {
				return strings[str][defaultLanguage];
			}
		} else {
			// An unknown key is an error rather than being shown as it is, so a caller's key must
			// match exactly, punctuation included, as in "Loading...".
			throw new System.Exception("String not found");
		}
	}
}
