// Stand-in for I2 Localization: terms and their texts from the text assets under Resources/Localization/
// (lines "Term<TAB>Text", "\n" in a text is a line break); Localize puts its term's text on the UILabel of its object.
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc {
	public class Localize : MonoBehaviour {
		public string Term;

		void OnEnable() { OnLocalize(); }

		void Start() { OnLocalize(); }

		public void SetTerm(string primary, string secondary) {
			Term = primary;
			OnLocalize();
		}

		public void OnLocalize() {
			UILabel label = GetComponent<UILabel>();
			if (label != null && !string.IsNullOrEmpty(Term)) label.text = ScriptLocalization.Get(Term);
		}
	}

	public static class ScriptLocalization {
		static Dictionary<string, string> terms;

		internal static void Reset() { terms = null; }

		public static string Get(string term) {
			if (terms == null) {
				terms = new Dictionary<string, string>();
				foreach (Object o in Resources.LoadAll("Localization", typeof(TextAsset))) {
					foreach (string line in ((TextAsset)o).text.Split('\n')) {
						string[] parts = line.TrimEnd('\r').Split('\t');
						if (parts.Length > 1) terms[parts[0]] = parts[1].Replace("\\n", "\n");
					}
				}
			}
			if (terms.TryGetValue(term, out string text)) return text;
			Debug.LogWarning("Localization: no term " + term);
			return null;
		}
	}
}
