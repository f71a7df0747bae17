/*
 * Serializable record of one mercenary's index, name, corps type, texture and description.
 */
using System;
using cs;

[Serializable]
public class MercenaryInfos
{
	public int Index;

	public string Name;

	public EnmCorpsType ScriptType;

	public string UITextureName;

	public string Description;
}
