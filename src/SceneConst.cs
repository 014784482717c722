/*
 * Scene names as string constants, so every scene load uses one spelling; each value must match a
 * scene name included in the build.
 */
using System;

using UnityEngine;

public class SceneConst
{
 
	public const string SCENE_COVER = "s_login";
    public const string SCENE_LOADING = "s_loading";
	public const string SCENE_MAINCITY = "s_maincity";
	public const String SCENE_WORLD = "s_world";
	public const String SCENE_AREA = "s_area";
    public const String SCENE_ZHENZHAN = "s_zhenzhan";
    public const string SCENE_ZHENZHAN_DETAIL = "s_zhenzhan_detail_11";
    public const string SCENE_ZZ_PK = "s_zzpk";
}
