/*
 * Numbers the densitometer variants a probe can carry, from 0 for none up to 10; 0 is also the
 * default of an unset field, so an unset field reads as none.
 */
namespace Valdelio.AtgNotification;

public enum eProbeDensmeterType
{
	PROBE_DENSMETER_NONE              		 = 0,
	PROBE_DENSMETER_PV_INTERNAL       		 = 1,
	PROBE_DENS_AEF_PV_INTERNAL        		 = 2,
	PROBE_DENSMETER_DMP_INTERNAL      		 = 3,
	PROBE_DENS_AEF_DMP_INTERNAL       		 = 4,
	PROBE_DENSMETER_AND_AEF_PV_INTERNAL  	 = 5,
	PROBE_DENSMETER_AND_AEF_DMP_INTERNAL  	 = 6,
	PROBE_3_DENSMETER_PV_INTERNAL       	 = 7,
	PROBE_DENSMETER_DMPOW_INTERNAL           = 8,
	PROBE_DENS_AEF_DMPOW_INTERNAL            = 9,
	PROBE_DENSMETER_AND_AEF_DMPOW_INTERNAL   = 10
}
