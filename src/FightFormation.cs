/*
 * Parses a two-part battle report string into attacker and defender header fields and up to nine
 * teams per side. It also holds screen points for an 18-slot battlefield. The constructor fills
 * two tables keyed by slot codes "11".."19" for the attacker and "21".."29" for the defender. Rows
 * in positions run downward from y=120, and rows in positions01 run upward. parse splits the
 * report on ';', splits each side on '|', reads three header fields and then six-field team
 * records, and tags each kept team with a slot code from the two convert methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class FightFormation
{
	/// <summary>
	/// Zero-based slot indices matched against parse's loop counter; both sides use 0..8, and only
	/// the returned code differs.
	/// </summary>
	public const int INDEX_11 = 0;
	public const int INDEX_12 = 1;
	public const int INDEX_13 = 2;
	public const int INDEX_14 = 3;
	public const int INDEX_15 = 4;
	public const int INDEX_16 = 5;
	public const int INDEX_17 = 6;
	public const int INDEX_18 = 7;
	public const int INDEX_19 = 8;

	public const int INDEX_21 = 0;
	public const int INDEX_22 = 1;
	public const int INDEX_23 = 2;
	public const int INDEX_24 = 3;
	public const int INDEX_25 = 4;
	public const int INDEX_26 = 5;
	public const int INDEX_27 = 6;
	public const int INDEX_28 = 7;
	public const int INDEX_29 = 8;

	/// <summary>
	/// Slot codes: the first digit is the side (1 attacker, 2 defender) and the second is the slot
	/// 1..9; they key both position tables and are stored in FightTeam.posi.
	/// </summary>
	public const string POSI_11 = "11";
	public const string POSI_12 = "12";
	public const string POSI_13 = "13";
	public const string POSI_14 = "14";
	public const string POSI_15 = "15";
	public const string POSI_16 = "16";
	public const string POSI_17 = "17";
	public const string POSI_18 = "18";
	public const string POSI_19 = "19";

	public const string POSI_21 = "21";
	public const string POSI_22 = "22";
	public const string POSI_23 = "23";
	public const string POSI_24 = "24";
	public const string POSI_25 = "25";
	public const string POSI_26 = "26";
	public const string POSI_27 = "27";
	public const string POSI_28 = "28";
	public const string POSI_29 = "29";

	public const int TYPE_UNKNOWN = -1;
	public const int TYPE_ATTACK = 0;
	public const int TYPE_ATTACKED = 1;

	/// <summary>
	/// Horizontal margin in pixels, measured from the left edge for attacker columns and from
	/// ScreenW for defender columns.
	/// </summary>
	public const int offsetX = 20;

	/// <summary>
	/// Fixed layout size used to mirror defender columns; it is not read from the real screen.
	/// </summary>
	public const float ScreenW = 800f;
	public const float ScreenH = 480f;

	/// <summary>
	/// Both tables map slot codes to layout points and differ only in vertical direction.
	/// </summary>
	public Dictionary<string, Vector3> positions;
	public Dictionary<string, Vector3> positions01;
	public List<string> attacker;
	public List<FightTeam> attackTeams;

	public List<string> defender;
	public List<FightTeam> defendTeams;

	/// <summary>
	/// initPositions must run after both dictionaries exist, and only once, because Dictionary.Add
	/// throws on a duplicate key.
	/// </summary>
	public FightFormation()
	{
		type = TYPE_UNKNOWN;

		positions = new Dictionary<string, Vector3>();
		positions01 = new Dictionary<string, Vector3>();
		initPositions();

		attacker = new List<string>();
		attackTeams =  new List<FightTeam>();

		defender =  new List<string>();
		defendTeams =  new List<FightTeam>();
	}

	public int type { get; set;}

	/// <summary>
	/// Attacker slots form columns of three: 11-13 in column 2, 14-16 in column 1, 17-19 in column
	/// 0. With FZ_W = FZ_H = 100, slot 15 lands at (100+20, -100+120) = (120, 20). The GeneralFZ
	/// sizes are read at construction time.
	/// </summary>
	public void initPositions ()
	{
		// 矩阵1为绘制方向
		positions.Add(POSI_11, new Vector3(GeneralFZ.FZ_W*2  + offsetX  ,GeneralFZ.FZ_H*0+120,0));
		positions.Add(POSI_12, new Vector3(GeneralFZ.FZ_W*2  + offsetX ,GeneralFZ.FZ_H*-1+120,0));
		positions.Add(POSI_13, new Vector3(GeneralFZ.FZ_W*2  + offsetX ,GeneralFZ.FZ_H*-2+120,0));

		positions.Add(POSI_14, new Vector3(GeneralFZ.FZ_W*1  + offsetX ,GeneralFZ.FZ_H*0+120,0));
		positions.Add(POSI_15, new Vector3(GeneralFZ.FZ_W*1  + offsetX,GeneralFZ.FZ_H*-1+120,0));
		positions.Add(POSI_16, new Vector3(GeneralFZ.FZ_W*1  + offsetX,GeneralFZ.FZ_H*-2+120,0));

		positions.Add(POSI_17, new Vector3(GeneralFZ.FZ_W*0  + offsetX ,GeneralFZ.FZ_H*0+120,0));
		positions.Add(POSI_18, new Vector3(GeneralFZ.FZ_W*0  + offsetX,GeneralFZ.FZ_H*-1+120,0));
		positions.Add(POSI_19, new Vector3(GeneralFZ.FZ_W*0  + offsetX,GeneralFZ.FZ_H*-2+120,0));

		// 矩阵2为绘制方向
		positions.Add(POSI_21, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*3,GeneralFZ.FZ_H*0+120,0));
		positions.Add(POSI_22, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*3,GeneralFZ.FZ_H*-1+120,0));
		positions.Add(POSI_23, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*3,GeneralFZ.FZ_H*-2+120,0));

		positions.Add(POSI_24, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*2,GeneralFZ.FZ_H*0+120,0));
		positions.Add(POSI_25, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*2,GeneralFZ.FZ_H*-1+120,0));
		positions.Add(POSI_26, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*2,GeneralFZ.FZ_H*-2+120,0));

		positions.Add(POSI_27, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*1,GeneralFZ.FZ_H*0+120,0));
		positions.Add(POSI_28, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*1,GeneralFZ.FZ_H*-1+120,0));
		positions.Add(POSI_29, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*1,GeneralFZ.FZ_H*-2+120,0));



		// Same columns as positions, but rows grow upward: with default sizes, slot 12 is at y =
		// 100+120 = 220 and slot 13 at 320.
		positions01.Add(POSI_11, new Vector3(GeneralFZ.FZ_W*2  + offsetX,GeneralFZ.FZ_H*0+120,0));
		positions01.Add(POSI_12, new Vector3(GeneralFZ.FZ_W*2  + offsetX,GeneralFZ.FZ_H*1+120,0));
		positions01.Add(POSI_13, new Vector3(GeneralFZ.FZ_W*2  + offsetX,GeneralFZ.FZ_H*2+120,0));

		positions01.Add(POSI_14, new Vector3(GeneralFZ.FZ_W*1  + offsetX,GeneralFZ.FZ_H*0+120,0));
		positions01.Add(POSI_15, new Vector3(GeneralFZ.FZ_W*1  + offsetX,GeneralFZ.FZ_H*1+120,0));
		positions01.Add(POSI_16, new Vector3(GeneralFZ.FZ_W*1  + offsetX,GeneralFZ.FZ_H*2+120,0));

		positions01.Add(POSI_17, new Vector3(GeneralFZ.FZ_W*0  + offsetX,GeneralFZ.FZ_H*0+120,0));
		positions01.Add(POSI_18, new Vector3(GeneralFZ.FZ_W*0  + offsetX,GeneralFZ.FZ_H*1+120,0));
		positions01.Add(POSI_19, new Vector3(GeneralFZ.FZ_W*0  + offsetX,GeneralFZ.FZ_H*2+120,0));



		positions01.Add(POSI_21, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*3,GeneralFZ.FZ_H*0+120,0));
		positions01.Add(POSI_22, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*3,GeneralFZ.FZ_H*1+120,0));
		positions01.Add(POSI_23, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*3,GeneralFZ.FZ_H*2+120,0));

		positions01.Add(POSI_24, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*2,GeneralFZ.FZ_H*0+120,0));
		positions01.Add(POSI_25, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*2,GeneralFZ.FZ_H*1+120,0));
		positions01.Add(POSI_26, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*2,GeneralFZ.FZ_H*2+120,0));

		positions01.Add(POSI_27, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*1,GeneralFZ.FZ_H*0+120,0));
		positions01.Add(POSI_28, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*1,GeneralFZ.FZ_H*1+120,0));
		positions01.Add(POSI_29, new Vector3(ScreenW - offsetX - GeneralFZ.FZ_W*1,GeneralFZ.FZ_H*2+120,0));
	}

	/// <summary>
	/// Expected layout is "attackerPart;defenderPart", each part being three header fields then
	/// nine six-field records separated by '|'. RemoveEmptyEntries drops empty fields, so an empty
	/// field shifts every later index.
	/// </summary>
	public void parse (string report)
	{
		string[] reports = report.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);

		// The attacker part must have at least 3+9*6 = 57 fields, or indexing throws
		// IndexOutOfRangeException.
		string[] atk = reports[0].Split(new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries);
		// Values are appended, not replaced, so a second parse on the same instance adds a second
		// set of headers and teams.
		attacker.Add(atk[0]);
		attacker.Add(atk[1]);
		attacker.Add(atk[2]);
		for (int i=0; i<9; i++)
		{
			// A first field of "0" marks an empty slot and is skipped, so attackTeams holds only
			// occupied slots, in slot order. Record i starts at 3+i*6; for example, i=2 uses
			// fields 15..20.
			if(atk[3 + i*6].Equals("0"))
			{
				continue;
			}
			FightTeam team = new FightTeam();
			// Field order matches the FightTeam INDEX_ constants: name, icon, level, soldier
			// picture, max count, count.
			team.info.Add(atk[3 + i*6]);
			team.info.Add(atk[3 + i*6 +1 ]);
			team.info.Add(atk[3 + i*6 +2 ]);
			team.info.Add(atk[3 + i*6 +3 ]);
			team.info.Add(atk[3 + i*6 +4 ]);
			team.info.Add(atk[3 + i*6 +5 ]);
			// i maps 0 → "11" through 8 → "19".
			team.posi = convertIndexToForamtionAttackerIndex(i);
			attackTeams.Add(team);
		}

		string[] def = reports[1].Split(new char[]{'|'}, StringSplitOptions.RemoveEmptyEntries);

		defender.Add(def[0]);
		defender.Add(def[1]);
		defender.Add(def[2]);
		for (int i=0; i<9; i++)
		{
			int index = 3 + i*6;
			// The defender part may be shorter: a record whose first field lies past the array is
			// skipped. A record with a first field but fewer than six fields still throws.
			if(index < def.Length)
			{
				if(def[3 + i*6].Equals("0"))
				{
					continue;
				}
				FightTeam team = new FightTeam();
				team.info.Add(def[3 + i*6]);
				team.info.Add(def[3 + i*6 +1 ]);
				team.info.Add(def[3 + i*6 +2 ]);
				team.info.Add(def[3 + i*6 +3 ]);
				team.info.Add(def[3 + i*6 +4 ]);
				team.info.Add(def[3 + i*6 +5 ]);
				
				// i maps 0 → "21" through 8 → "29".
				team.posi = convertIndexToForamtionDefenderIndex(i);
				defendTeams.Add(team);
			}
			
		}
	}

	/// <summary>
	/// An index outside 0..8 yields "unknown", which has no entry in either position table.
	/// </summary>
	public string convertIndexToForamtionAttackerIndex (int index)
	{
		string posi;
		switch (index)
		{
		case INDEX_11:
			posi = POSI_11;
			break;
		case INDEX_12:
			posi = POSI_12;
			break;
		case INDEX_13:
			posi = POSI_13;
			break;
		case INDEX_14:
			posi = POSI_14;
			break;
		case INDEX_15:
			posi = POSI_15;
			break;
		case INDEX_16:
			posi = POSI_16;
			break;
		case INDEX_17:
			posi = POSI_17;
			break;
		case INDEX_18:
			posi = POSI_18;
			break;
		case INDEX_19:
			posi = POSI_19;
			break;
		default:
			posi = "unknown";
			break;
		}

		return posi;
	}

	/// <summary>
	/// Same indices as the attacker mapping, because INDEX_2x equal INDEX_1x; only the returned
	/// codes differ.
	/// </summary>
	public string convertIndexToForamtionDefenderIndex (int index)
	{
		string posi;
		switch (index)
		{
		case INDEX_21:
			posi = POSI_21;
			break;
		case INDEX_22:
			posi = POSI_22;
			break;
		case INDEX_23:
			posi = POSI_23;
			break;
		case INDEX_24:
			posi = POSI_24;
			break;
		case INDEX_25:
			posi = POSI_25;
			break;
		case INDEX_26:
			posi = POSI_26;
			break;
		case INDEX_27:
			posi = POSI_27;
			break;
		case INDEX_28:
			posi = POSI_28;
			break;
		case INDEX_29:
			posi = POSI_29;
			break;
		default:
			posi = "unknown";
			break;
		}

		return posi;
	}



}
