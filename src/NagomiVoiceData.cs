/*
 * Voice rows in named sheets; each row holds a number, scene, sequence, binaural, first and second
 * integers and a float time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NagomiVoiceData : ScriptableObject {

	public List<Sheet> sheets = new List<Sheet>();

	[Serializable]
	public class Sheet {
		public string name = "";
		public List<Param> list = new List<Param>();
	}

	[Serializable]
	public class Param {
		public int no;
		public int scene;
		public int sequence;
		public int binaural;
		public int first;
		public int second;
		public float time;
	}
}
