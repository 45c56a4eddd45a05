/// <summary>
/// Fifteen locations numbered 0 to 14; MAX_LOCATION, valued 15, equals the number of entries before
/// it.
/// </summary>
public enum LocationID {
	ROOM_01,
	ROOM_02,
	PARK_01,
	PARK_02,
	ZOO,
	LAND,
	CINEMA,
	AQUA,
	RIVER,
	SEA,
	CAFE,
	CITY,
	SHOP,
	SHRINE,
	OBSER,
	MAX_LOCATION,
}
