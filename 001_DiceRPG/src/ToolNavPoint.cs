/*
 * Labels a navigation point in the scene with its name and index. Start finds the child Text and
 * resets NavPointIndex, EncounterID and Name to -1, -1 and empty, overwriting any values set in
 * the inspector. Update then rewrites the label every frame, so a new point shows (-1) until
 * something assigns its fields.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using Soldalio.Framework.Service;
using Soldalio.Framework.Logging;
using DiceRPG.ServiceModel.Services;
using DiceRPG.ServiceModel.Types;

public class ToolNavPoint : MonoBehaviour {
	[SerializeField]
	public int NavPointIndex;
	[SerializeField]
	public List<int> ConnectedNavPoints;
    public bool HasDrawnBridge;

	[SerializeField]
	public string Name;
	[SerializeField]
	public int EncounterID;
	
	[SerializeField]
	public bool IsStartingLocation;

	private Text _text;


	void Start () {
		this._text = this.gameObject.GetComponentInChildren<Text>();
		this.NavPointIndex = -1;
		this.EncounterID = -1;
		this.Name = string.Empty;
	}

	void Update () {
		this._text.text = this.Name + "(" + this.NavPointIndex + ")";
	}
}
