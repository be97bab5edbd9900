/*
 * Talks to the highscore server at url (set by the scene): tells it of started runs and sent scores,
 * and shows the lists and positions it answers. Other components call it from their Start, so it
 * finds game_manager's share when it needs it. A failed request leaves the texts as they are.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HSController : MonoBehaviour {
	public string url;
	private share _dane;

	share dane () {
		if (_dane == null) {
			_dane = GameObject.Find ("game_manager").GetComponent<share> ();
		}
		return _dane;
	}

	string level_car () {
		return "level=" + dane ().level + "&car=" + dane ().vehicle_pos_menu + "&id=" + WWW.EscapeURL (dane ().uniq_id);
	}

	IEnumerator ask (string query, WWWForm form, System.Action<string> answer) {
		WWW w = form == null ? new WWW (url + query) : new WWW (url + query, form);
		yield return w;
		if (w.error == null && answer != null) {
			answer (w.text);
		}
	}

	public void set_start () {
		StartCoroutine (ask ("start?" + level_car (), null, null));
	}

	public void send_score (string name, string time, string replay) {
		WWWForm form = new WWWForm ();
		form.AddField ("name", name);
		form.AddField ("time", time);
		form.AddField ("replay", replay);
		StartCoroutine (ask ("send?" + level_car (), form, null));
	}

	public void get_best_score_pos (string time) {
		StartCoroutine (ask ("rank?" + level_car () + "&time=" + WWW.EscapeURL (time), null, (string pos) => {
			pos = pos.Trim ();
			dane ().get_set_string_save ("posit_" + dane ().level + "_" + dane ().vehicle_pos_menu, pos);
			GameObject.Find ("Canvas/end_info/position").GetComponent<Text> ().text = "position: " + pos;
		}));
	}

	public void get_score () {
		if (dane ().range_highscore == "n") {
			return;
		}
		StartCoroutine (ask ("scores?" + level_car () + "&range=" + dane ().range_highscore, null, (string list) => {
			string shown = string.Empty;
			string[] lines = list.Split (new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < lines.Length; i++) {
				string[] score = lines [i].Split ('|');
				shown += (i + 1) + ". " + score [0] + " " + score [1] + "\n";
			}
			GameObject.Find ("Canvas/highscore").GetComponent<Text> ().text = shown;
		}));
	}

	public void get_all_play () {
		StartCoroutine (ask ("ranks?" + level_car (), null, (string ranks) => {
			foreach (string line in ranks.Split (new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries)) {
				string[] rank = line.Split ('|');
				dane ().get_set_string_save ("posit_" + rank [0] + "_" + dane ().vehicle_pos_menu, rank [1]);
			}
		}));
	}

	public void allow_ads_timer () {
		StartCoroutine (ask ("bonus", null, (string offer) => {
			if (offer.Trim () != "1") {
				GameObject.Find ("Canvas/noads_bonus").transform.localPosition = new Vector3 (-800f, 0, 0);
			}
		}));
	}
}
