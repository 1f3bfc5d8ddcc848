/*
 * Declares an internal interface for per-axis actual, source and target microstep positions,
 * source and target coordinates with a goto call, speed and direction control, and conversions
 * among degrees, hours, microsteps and time.
 */
using System;

namespace eGo.Interfaces
{
    interface DA1Goto
    {
        void readASKResult(Boolean axis);
        void setWriteSpeed(int ms);
        int getWriteSpeed();
        void setReadSpeed(int ms);
        int getReadSpeed();
        Int32 getActualARMicrostep();
        Int32 getActualDECMicrostep();
        /// <summary>
        /// Where a Boolean axis argument appears, one method serves both axes; the Byte[] forms
        /// parallel the Int32 accessors, and byteToDecimal maps a byte array to an Int32.
        /// </summary>
        Byte[] getActualMicrostepByte(Boolean axis);
        Int32 getSourceARMicrostep();
        Int32 getSourceDECMicrostep();
        Int32 getTargetARMicrostep();
        Int32 getTargetDECMicrostep();
        void setActualARMicrostep(Int32 value);
        void setActualDECMicrostep(Int32 value);
        void setActualMicrostepByte(Boolean axis, Byte[] value);
        void setSourceARMicrostep(Int32 step);
        void setSourceDECMicrostep(Int32 step);
        void setTargetARMicrostep(Int32 step);
        void setTargetDECMicrostep(Int32 step);
        void setTarget(Double AR, Double DEC);
        void setSource(Double AR, Double DEC);
        Double[] getTarget();
        Double[] getSource();
        void gotoTarget();
        Int32 getSpeed(Boolean axis);
        void setSpeed(Boolean axis, Int32 speed);
        Int32 byteToDecimal(Byte[] data);
        void setDirection(Int32 dir);
        Int32 getActualDirection();
        void moveNMicrostep(Int32 directionAR, Int32 directionDEC, Int32 microstepsAR, Int32 microstepsDEC);
        Int32 deg2Microsteps(Double deg);
        Double microsteps2deg(Int32 microsteps);
        Double microsteps2hours(Int32 microsteps);
        Int32 hours2microsteps(Double hours);
        /// <summary>
        /// Unlike the other conversions, this one also takes a speed alongside the microstep count.
        /// </summary>
        Double microsteps2time(Int32 microsteps, Int32 speed);
        Double ar2deg(Double ar);

        /// <summary>
        /// Coordinates travel as Double arrays; this reduces one to a single Double.
        /// </summary>
        Double coordinates2decimal(Double[] coordinates);
        Double[] diffCoordinates(Double[] source, Double[] dest);
    }
}
