/// <summary>
/// Names the game's sound effects, numbered from zero in declaration order.
/// GameManager.GetAudioClip takes one of these values to choose a clip.
/// </summary>
public enum SOUND
{
	LIGHTS_GO, // 0
	LIGHTS_STOP, // 1
	ACCELERATE_CAR, // 2
	ACCELERATE_SPORTS, // 3
	ACCELERATE_TRUCK, // 4
	SKID_1, // 5
	SKID_2, // 6
	SKID_3, // 7
	CRASH_1, // 8
	CRASH_2, // 9
	CRASH_3, // 10
	CRASH_4, // 11
	BEEP_BEEP, // 12
	BEEEEEEEP, // 13
	SIREN_POLICE, // 14
	SIREN_AMBULANCE, // 15
	SIREN_FIRE, // 16
	ALARM_1, // 17
	ALARM_2, // 18
	ALARM_3, // 19
	ALARM_4, // 20
	ALARM_5, // 21
	EXPLOSION, // 22
	CANNON, // 23
	FIREWORKS, // 24
	MAX_POINTS // 25
}
