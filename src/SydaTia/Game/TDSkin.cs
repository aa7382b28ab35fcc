/*
 * Holds one row of the skin data table and turns its color list into Unity colors.
 * TDSkinTable.Parse passes the header-name map from GetFieldHeadIndex to the reader and then feeds
 * each row to ReadRow, which stores each cell in a private field that a read-only property
 * exposes. InitColorArray has to run after ReadRow, as TDSkinTable.InitSkinTable does, before
 * myColors can be read. Columns missing from the file leave their ints at 0 and their strings
 * null.
 */
using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    public class TDSkin
    {
        #region Info Fields

									private EInt m_Id = 0;
																									public int id { get { return m_Id; } }
							private EInt m_StaticIndex = 0;
																									public int staticIndex { get { return m_StaticIndex; } }
							private EInt m_PLayerSkinPrefabId = 0;
																									public int pLayerSkinPrefabId { get { return m_PLayerSkinPrefabId; } }
							private EInt m_Rarity = 0;
																									public int rarity { get { return m_Rarity; } }
							private EInt m_VFXDeath = 0;
																														public int vFXDeath{ get { return m_VFXDeath; } }
							private EInt m_Group = 0;
																														public int group{ get { return m_Group; } }
							private EInt m_SkinScale = 0;
																									public int skinScale { get { return m_SkinScale; } }
							private EInt m_IsShow = 0;
																									public int isShow { get { return m_IsShow; } }
							private EInt m_Weight = 0;
																														public int weight{ get { return m_Weight; } }
							private string m_Name;
																								public string name { get { return m_Name; } }
							private string m_Cost;
																								public string cost { get { return m_Cost; } }
							private string m_IconSkin;
																								public string iconSkin { get { return m_IconSkin; } }
							private string m_Handler;
																								public string handler { get { return m_Handler; } }
							private string m_Characteristic;
																								public string characteristic { get { return m_Characteristic; } }
							private string m_ColorArray;
																								public string colorArray { get { return m_ColorArray; } }
							private string m_ColorCode;
																								public string colorCode { get { return m_ColorCode; } }
							private string m_ColorBegin;
																								public string colorBegin { get { return m_ColorBegin; } }
							private string m_ColorAccept;
																								public string colorAccept { get { return m_ColorAccept; } }
							private string m_ColorEnd;
																								public string colorEnd { get { return m_ColorEnd; } }

				#endregion
		
		/// <summary>
		/// Filled by InitColorArray with the '|'-separated pieces of colorArray, stored untrimmed.
		/// </summary>
		public string[] GrupoColor;
		/// <summary>
		/// Holds one parsed color per GrupoColor piece, in the same order; it stays null for a new
		/// row whose colorArray is null or empty.
		/// </summary>
		public UnityEngine.Color[] myColors;

		public void Reset()
		{
		
		}
		/// <summary>
		/// Reads cells until MoreFieldOnRow returns -1. filedIndex maps a cell's column position to
		/// the field id the switch matches, so the file's column order does not matter. The switch
		/// reads nothing for ids outside 0 to 18.
		/// </summary>
		public void ReadRow(DataStreamReader dataR, int[] filedIndex)
		{
			int filedCursor;
			while ((filedCursor = dataR.MoreFieldOnRow()) != -1)
			{
				switch (filedIndex[filedCursor])
				{
					case 0:
						m_Id = dataR.ReadInt();
						break;
					case 1:
						m_Name = dataR.ReadString();
						break;
					case 2:
						m_Cost = dataR.ReadString();
						break;
					case 3:
						m_IconSkin = dataR.ReadString();
						break;
					case 4:
						m_StaticIndex = dataR.ReadInt();
						break;
					case 5:
						m_Handler = dataR.ReadString();
						break;
					case 6:
						m_Characteristic = dataR.ReadString();
						break;
					case 7:
						m_PLayerSkinPrefabId = dataR.ReadInt();
						break;
					case 8:
						m_Rarity = dataR.ReadInt();
						break;
					case 9:
						m_ColorArray = dataR.ReadString();
						break;
					case 10:
						m_VFXDeath = dataR.ReadInt();
						break;
					case 11:
						m_Group = dataR.ReadInt();
						break;
					case 12:
						m_SkinScale = dataR.ReadInt();
						break;
					case 13:
						m_ColorCode = dataR.ReadString();
						break;
					case 14:
						m_ColorBegin = dataR.ReadString();
						break;
					case 15:
						m_ColorAccept = dataR.ReadString();
						break;
					case 16:
						m_ColorEnd = dataR.ReadString();
						break;
					case 17:
						m_IsShow = dataR.ReadInt();
						break;
					case 18:
						m_Weight = dataR.ReadInt();
							break;
					default:
						break;
				}
			}
		}
		public void InitColorArray()
		{
			// An empty or missing color list returns early and leaves GrupoColor and myColors
			// untouched.
			if ( string.IsNullOrEmpty(colorArray) ) return;

			// "ff0000| 00ff00" gives two pieces, and the second is trimmed before parsing. An
			// empty piece, as from a trailing '|', becomes an all-zero color, and a piece that is
			// not hex makes int.Parse throw.
			GrupoColor = colorArray.Split('|');
			myColors = new UnityEngine.Color[GrupoColor.Length];

			for (int i = 0; i < GrupoColor.Length; i++)
			{
				myColors[i] = CommonPalette.StringToColor(GrupoColor[i].Trim());
			}
		}

		/// <summary>
		/// Keys must match the file's header text exactly, because the dictionary compares
		/// case-sensitively, and each id must agree with the ReadRow case that stores that column;
		/// the capacity 19 equals the entry count.
		/// </summary>
		public static Dictionary<string, int> GetFieldHeadIndex()
		{
			Dictionary<string, int> tempMap = new Dictionary<string, int>(19);

												tempMap.Add("Id", 0);
							tempMap.Add("Name", 1);
							tempMap.Add("Cost", 2);
							tempMap.Add("IconSkin", 3);
							tempMap.Add("StaticIndex", 4);
							tempMap.Add("Handler", 5);
							tempMap.Add("Characteristic", 6);
							tempMap.Add("PLayerSkinPrefabId", 7);
							tempMap.Add("Rarity", 8);
							tempMap.Add("ColorArray", 9);
							tempMap.Add("VFXDeath", 10);
							tempMap.Add("Group", 11);
							tempMap.Add("SkinScale", 12);
							tempMap.Add("ColorCode", 13);
							tempMap.Add("ColorBegin", 14);
							tempMap.Add("ColorAccept", 15);
							tempMap.Add("ColorEnd", 16);
							tempMap.Add("IsShow", 17);
							tempMap.Add("Weight", 18);
				return tempMap;
}
	}
}
