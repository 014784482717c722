/*
 * Carries the reinforce-list payload: the equipment list plus counters and cooldown values. tolog1
 * renders the scalar fields on one line and tolog appends one line per equipment item. equip must
 * therefore be non-null before tolog is called.
 */
using System.Collections.Generic;
using System.Text;
public class EquipReinforceInfoM
{
	public List<GoodEquip> equip;
	public int numCount;
	public int canusegold;
	public int magic;
	public int magicstate;
	public int upgradecdusable;
	public int cd;
	public int replaySilver;
	public int flag;
	/// <summary>
	/// canusegold and replaySilver are not part of this line.
	/// </summary>
	public string tolog1()
	{
		return string.Concat(new object[]
		{
			"numCount:",
			this.numCount,
			"   magic:",
			this.magic,
			"  magicstate:",
			this.magicstate,
			"   cd:",
			this.cd,
			"   flag:",
			this.flag,
			"  upgradecdusable:",
			this.upgradecdusable,
			"\n"
		});
	}
	public string tolog()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.Append(this.tolog1());
		foreach (GoodEquip current in this.equip)
		{
			stringBuilder.Append(current.tolog() + "\n");
		}
		return stringBuilder.ToString();
	}
}
