/*
 * Places one skill effect at a formation slot in a fight. init reads the slot's base coordinates,
 * finds the team there and builds the visuals. In text mode it makes a background sprite with a
 * one-shot frame animation plus a text sprite named skillName. Otherwise it makes a tk2d sprite
 * whose collection and animation are loaded by skillName. drawSkill moves the existing objects
 * using the same offset sum, and delData destroys them.
 */
using UnityEngine;

public class SkillAnimation
{
		/// <summary>
		/// The slot number is used both as a string key into formation.positions and as the
		/// argument to getPkSoldier.
		/// </summary>
		public int position;
		public string skillName = string.Empty;
		public bool isSkillText;
		public GameObject goSkill;
		public GameObject goSkillTextBg;
		public GameObject goSkillText;
		public int OffSetX;
		public int OffSetY;
		/// <summary>
		/// These are the slot's base coordinates, stored by init and reused by every drawSkill
		/// call.
		/// </summary>
		public float xx;
		public float yy;
		public FightFormation formation;
		/// <summary>
		/// The team is looked up once in init. drawSkill reads its first soldier's offsets again on
		/// each call.
		/// </summary>
		public PkSoldierTeam Team;

		public void init (string skillName, int position, bool isSkillText, int OffSetX, int OffSetY, FightFormation formation)
		{
				this.skillName = skillName;
				this.position = position;
				this.formation = formation;
				
				this.OffSetX = OffSetX;
				this.OffSetY = OffSetY;
				this.isSkillText = isSkillText;
				
				// The key is the slot number as text, so slot 3 is looked up as "3".
				xx = formation.positions ["" + position].x;
				yy = formation.positions ["" + position].y;
				Team = PkSoldierContainerControl.pscc.getPkSoldier (position);
				
				// The x position is the sum of the base x, OffSetX and the first soldier's offset.
				// With xx 100, OffSetX 10 and a soldier offset of 5, it is 115. With no soldiers,
				// it is 110.
				float x_temp = xx + OffSetX + ((Team != null && Team.soldiers != null && Team.soldiers.Count > 0) ? Team.soldiers [0].drawAttack_Offset_X : 0);
				float y_temp = yy + OffSetY + ((Team != null && Team.soldiers != null && Team.soldiers.Count > 0) ? Team.soldiers [0].drawAttack_Offset_Y : 0);
                if (isSkillText)
                {
                    // Objects from an earlier init are destroyed before new ones are made, so
                    // calling init again replaces the sprites instead of stacking them. Unity
                    // carries out Destroy at the end of the frame.
                    if (goSkillTextBg != null)
                    {
                        try
                        {
                            GameObject.Destroy(goSkillTextBg);
                        }
                        catch (System.Exception e)
                        {
                        }
                        goSkillTextBg = null;
                    }

                    goSkillTextBg = new GameObject();

                    goSkillTextBg.transform.parent = PkSoldierContainerControl.pscc.gameObject.transform;
                    // The background sits at z -0.02, the text at -1 and the tk2d effect at -0.01,
                    // which separates the objects in depth.
                    goSkillTextBg.transform.localPosition = new Vector3(x_temp, y_temp, -0.02f);

                    UISprite sprite = goSkillTextBg.AddComponent<UISprite>();

                    UIAtlas ui = Resources.Load("zzpk_atlas/word/zzpkwordpanel", typeof(UIAtlas)) as UIAtlas;
                    sprite.atlas = ui;

                    // The background starts on sprite "1". The animation then plays once at four
                    // frames per second because loop is false.
                    sprite.spriteName = ("1");

                    UISpriteAnimation uispriteani = goSkillTextBg.AddComponent<UISpriteAnimation>();
                    uispriteani.loop = false;

                    uispriteani.framesPerSecond = 4;
                    sprite.MakePixelPerfect();

                    if (goSkillText != null)
                    {
                        try
                        {
                            GameObject.Destroy(goSkillText);
                        }
                        catch (System.Exception e)
                        {
                        }
                        goSkillText = null;
                    }

                    goSkillText = new GameObject();

                    goSkillText.transform.parent = PkSoldierContainerControl.pscc.gameObject.transform;
                    goSkillText.transform.localPosition = new Vector3(x_temp, y_temp, -1f);

                    UISprite sprite1 = goSkillText.AddComponent<UISprite>();

                    UIAtlas ui1 = Resources.Load("zzpk_atlas/word/zzpkword", typeof(UIAtlas)) as UIAtlas;
                    sprite1.atlas = ui1;

                    sprite1.spriteName = (skillName);
                    sprite1.MakePixelPerfect();
                }
                else
                {
                    if (goSkill != null)
                    {
                        try
                        {
                            GameObject.Destroy(goSkill);
                        }
                        catch (System.Exception e)
                        {
                        }
                        goSkill = null;
                    }
                    goSkill = new GameObject();

                    goSkill.transform.parent = PkSoldierContainerControl.pscc.gameObject.transform;
                    goSkill.gameObject.name = ("123");

                    // This repeats the sum computed above with the same inputs, so it gives the
                    // same values.
                    float x_temp1 = xx + OffSetX + ((Team != null && Team.soldiers != null && Team.soldiers.Count > 0) ? Team.soldiers[0].drawAttack_Offset_X : 0);
                    float y_temp1 = yy + OffSetY + ((Team != null && Team.soldiers != null && Team.soldiers.Count > 0) ? Team.soldiers[0].drawAttack_Offset_Y : 0);

                    goSkill.transform.localPosition = new Vector3(x_temp1, y_temp1, -0.01f);

                    goSkill.AddComponent(typeof(MeshRenderer));
                    goSkill.AddComponent(typeof(MeshFilter));
                    // The effect takes the container's layer, so cameras filtering by layer treat
                    // it like the container.
                    goSkill.layer = PkSoldierContainerControl.pscc.gameObject.layer;
                    goSkill.transform.localScale = new Vector3(20, 20, 1);
                    tk2dSprite sprite = goSkill.AddComponent<tk2dSprite>();

                    // For a skill named X, the collection loads from "zzpk_atlas/zf/collection/X
                    // Data/X".
                    sprite.Collection = Resources.Load("zzpk_atlas/zf/collection/" + skillName + " Data/" + skillName, typeof(tk2dSpriteCollectionData)) as tk2dSpriteCollectionData;

                    // The sprite shows frame "0" first. The animator then plays the "light" clip
                    // from the library loaded under the skill's name.
                    sprite.spriteId = sprite.GetSpriteIdByName("0");

                    tk2dSpriteAnimator spriteAni = goSkill.AddComponent<tk2dSpriteAnimator>();

                    string animationPath = "zzpk_atlas/zf/animation/";

                    spriteAni.Library = Resources.Load(animationPath + skillName, typeof(tk2dSpriteAnimation)) as tk2dSpriteAnimation;

                    spriteAni.Play("light");

                    sprite.Build();
                }
		}
		/// <summary>
		/// Each object is checked on its own, so this works whether init ran in text mode, effect
		/// mode or not at all.
		/// </summary>
		public void delData ()
		{
				if (goSkill != null) {
						try {
								GameObject.Destroy (goSkill);
						} catch (System.Exception e) {
						} 
						goSkill = null;	
				}
				if (goSkillTextBg != null) {
						try {
								GameObject.Destroy (goSkillTextBg);
						} catch (System.Exception e) {
						} 
						goSkillTextBg = null;	
				}
				if (goSkillText != null) {
						try {
								GameObject.Destroy (goSkillText);
						} catch (System.Exception e) {
						} 
						goSkillText = null;	
				}
		}
		
		/// <summary>
		/// This only moves existing objects and never creates any. Before init, or after delData,
		/// it does nothing.
		/// </summary>
		public void drawSkill ()
		{
				float x_temp = xx + OffSetX + ((Team != null && Team.soldiers != null && Team.soldiers.Count > 0) ? Team.soldiers [0].drawAttack_Offset_X : 0);
				float y_temp = yy + OffSetY + ((Team != null && Team.soldiers != null && Team.soldiers.Count > 0) ? Team.soldiers [0].drawAttack_Offset_Y : 0);
				if (isSkillText) {
						if (goSkillTextBg != null) {
								goSkillTextBg.transform.localPosition = new Vector3 (x_temp, y_temp, -0.02f);
						}
						if (goSkillText != null) {
								goSkillText.transform.localPosition = new Vector3 (x_temp, y_temp, -1f);
						}
				} else {					
						if (goSkill != null) {
								goSkill.transform.localPosition = new Vector3 (x_temp, y_temp, -0.01f);
						}
				}
		}
}
