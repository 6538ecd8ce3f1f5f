/*
 * Face rows in named sheets, each row giving a number, a blend-shape index and integer
 * EyeBlinkEnable and LipSyncEnable values, all public fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NagomiFaceData : ScriptableObject {

	public List<Sheet> sheets = new List<Sheet>();

	[Serializable]
	public class Sheet {
		public string name = "";
		public List<Param> list = new List<Param>();
	}

	[Serializable]
	public class Param {
		public int No;
		public int BlendShapesIndex;
		public int EyeBlinkEnable;
		public int LipSyncEnable;
	}
}
