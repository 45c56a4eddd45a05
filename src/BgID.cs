/*
 * Gives a fixed set of background entries sequential integer values, each one higher than the
 * member before it.
 */
using UnityEngine;

public enum BgID
{
	/// <summary>
	/// Only this member has an explicit value, so inserting, removing or reordering members shifts
	/// every later value.
	/// </summary>
	land_kn	=0,
	land_d,		land_n,		land_sd,
	city_n,		city_d,		city_dr,	city_md,	city_mn,	city_sd,	city_sn,
	room_g,		room_d,		room_n,		room_m,
	zoo_d,		zoo_n,		zoo_l,		zoo_s,
	obser_sn,	obser_sd,	obser_pd,	obser_pn,
	aqua_k,		aqua_i,
	shrine_pn,	shrine_pd,	shrine_sn,	shrine_sd,
	shop_m,		shop_d,		shop_n,		shop_s,		shop_a,
	park_gd,	park_gn,	park_bn,	park_bd,	park_bdr,	park_bdr2,
	river_d,	river_n,
	cafe_d,		cafe_n,		cafe_i,
	cinema_e,	cinema_i,
	sea_r,		sea_d,		sea_n,

	city_d_s,	city_dr_s,	city_md_s,	city_n_s,	city_sd_s,
	obser_pd_s,	obser_pn_s,	obser_sd_s,	obser_sn_s,
	park_bdr_s,	park_bdr2_s,	park_bn_s,	park_gn_s,
	river_d_s,	river_n_s,
	room_d_s,	room_g_s,	room_m_s,	room_n_s,
	shop_d_s,	shop_s_s,
	shrine_pd_s,	shrine_pn_s,	shrine_sd_s,

	eps1,		eps3,		eps4,		eps7,		eps9,
	eps10,		eps11,		eps15,
	ed1,		ed2,		ed3,
	sbs1,		sbs2,		sbs3,		sbs4,		sbs5,
	sbs6,		sbs7,		sbs8,		sbs9,		sbs10,
	sbs11,		sbs12,		sbs13,		sbs14,		sbs15,
	eps10_2,	eps15_2,

	BG_BLACK,	BG_WHITE,	BG_WHITE_2,

	/// <summary>
	/// Kept last so its value equals the number of members before it, which suits an array size or
	/// loop bound.
	/// </summary>
	MAX_BG
}
