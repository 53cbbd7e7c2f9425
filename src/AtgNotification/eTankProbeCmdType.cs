/*
 * Marks a tank probe command as a post (0) or a get (1).
 */
namespace Valdelio.AtgNotification;

public enum eTankProbeCmdType
{
	TANK_PROBE_CMD_POST		= 0,
	TANK_PROBE_CMD_GET		= 1
}
