/*
 * Defines five named constants with explicit integer values from zero to four.
 */
namespace CommUSB {
    public enum PID {
        
        PID_ICX445AQ=4,
        
        PID_ICX445AL=3,
        
        PID_ICX204AK=2,
        
        PID_ICX098BQ=1,
        
        PID_ICX618AL=0,
    }
}
