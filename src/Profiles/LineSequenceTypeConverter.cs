/*
 * Turns a line's pressure sample sequence into readings. Samples stamped at or above 300,000,000
 * are dropped, and once the timestamps wrap, later samples are shifted up by that amount.
 */
using AutoMapper;
using Valdelio.Models;
using Valdelio.AtgNotification;

namespace Valdelio.Profiles {
    public class LineSequenceTypeConverter : ITypeConverter<sLineLogicalData, List<LldPressureReadingModel>> {
        public List<LldPressureReadingModel> Convert(sLineLogicalData lineData, List<LldPressureReadingModel> sequence, ResolutionContext context) {
            //Destination
            if (sequence == null) {
                sequence = new List<LldPressureReadingModel>();
            }

            long maxTimestamp = 0;
            bool overFlow = false;
            foreach(sLineSample sample in lineData.PressureSequence.Samples){
                if (sample.Timestamp < (1000 * 60 * 5 * 1000)) {
                    LldPressureReadingModel lReadingModel = new LldPressureReadingModel { MeasuredOn = sample.Timestamp, Pressure = sample.Value };

                    // Once a timestamp is lower than the one before it, every later kept sample is
                    // shifted too, so 299,999,000 then 500 gives 299,999,000 and 300,000,500. The
                    // comparison uses unshifted values.
                    if (lReadingModel.MeasuredOn < maxTimestamp) {
                        overFlow = true;
                    }
                    maxTimestamp = lReadingModel.MeasuredOn;

                    if (overFlow) {
                        lReadingModel.MeasuredOn += (1000 * 60 * 5 * 1000);
                    }
                
                    sequence.Add(lReadingModel); 
                }   
            }
            return sequence;
        }
    }
}
