using System;

/// <summary>
/// One character's place on the stage, saved with the game: portrait pose, stage position,
/// facing and facial expression.
/// </summary>
[Serializable]
public class ActorState
{
	public string CharacterName;
	public string Pose;
	public string StageLocation;
	public string Facing;
	public string FacialExpression;
}
