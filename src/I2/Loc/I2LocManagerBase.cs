/*
 * Declares shared localization types for the I2.Loc namespace: flag enums, update modes, a
 * translation request record, term kinds, and interfaces for bundle loading and parameter lookup.
 */
using System;

namespace I2.Loc
{
	public enum eLanguageDataFlags { DISABLED = 1 }
	/// <summary>
	/// AutoTranslated_All is 0xFF, so it sets the Normal and Touch bits too.
	/// </summary>
	public enum TranslationFlag : byte { AutoTranslated_Normal = 1, AutoTranslated_Touch = 0x2, AutoTranslated_All = 0xFF };
	public enum eSpreadsheetUpdateMode { None, Replace, Merge, AddNewTerms };

	public struct TranslationRequest
	{		
		public string	Term;
		public string	Text;
		public string	LanguageCode;
		public string[] TargetLanguagesCode;
		public string[] Results;
	}

	public enum eTermType { Text, Font, Texture, AudioClip, GameObject, Sprite, Material, Object }

	public interface IResourceManager_Bundles
	{
		T           LoadFromBundle<T>(string path) where T : UnityEngine.Object;
	}

	public interface ILocalizationParamsManager
	{
		string      GetParameterValue(string Param);
	}
}
