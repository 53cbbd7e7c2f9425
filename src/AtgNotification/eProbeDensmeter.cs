/*
 * Flags whether a probe has a densitometer; 0, the default value, means none.
 */
namespace Valdelio.AtgNotification;

public enum eProbeDensmeter
{
	PROBE_DENS_NONE     = 0,
	PROBE_DENS_EXIST    = 1,
}
