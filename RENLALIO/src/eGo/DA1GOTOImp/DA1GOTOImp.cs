/*
 * Drives a two-axis mount controller over a serial port by writing one-byte commands and reading
 * three-byte position replies. gotoTarget turns the gap between the stored source and target
 * coordinates, RA in hours and DEC in degrees, into microstep counts and directions.
 * moveNMicrostep stores these in fields and starts a background thread that polls each axis and
 * steps its speed down as the axis nears its target. At the end the thread halts both axes and
 * restores their speeds. The caller must call SetPort, setSource and setTarget before gotoTarget,
 * and can stop a move by setting halt. The thread reports through the status strings, isSlewing
 * and slewTime.
 */
using System;
using eGo.Interfaces;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;

namespace eGo.DA1GOTOImp
{
    /// <summary>
    /// CLASS: DA1GotoImp
    /// </summary>
    public class DA1GotoImp: eGo.Interfaces.DA1Goto
    {
        #region private_attributes

        /// <summary>
        /// Stays null until a constructor or SetPort supplies a port. Until then writeCommand skips
        /// the write, and the move thread returns at once.
        /// </summary>
        private SerialPort port=null;

        private int sourceMicrostepAR;
        private int sourceMicrostepDEC;
        private int actualMicrostepAR;
        private int actualMicrostepDEC;
        private int targetMicrostepAR;
        private int targetMicrostepDEC;
        /// <summary>
        /// Hold the last three-byte reply for each axis. readASKResult overwrites them and
        /// getActualARMicrostep and getActualDECMicrostep decode them; they start as zeros, which
        /// decode to 0.
        /// </summary>
        private byte[] readBufferAR;
        private byte[] readBufferDEC;

        /// <summary>
        /// Index 0 is RA in hours and index 1 is DEC in degrees, as gotoTarget reads them.
        /// </summary>
        private double[] source;
        private double[] target;
        private int direction;

        /// <summary>
        /// Directions and microstep counts of the current move. moveNMicrostep writes them, and the
        /// move thread reads them and adjusts microstepsAR.
        /// </summary>
        private int directionAR;
        private int directionDEC;

        private int microsteps;
        private int microstepsAR;
        private int microstepsDEC;
        private int lastKey;

        /// <summary>
        /// Scales every degree, hour and microstep conversion below.
        /// </summary>
        public double thooths;
        /// <summary>
        /// Delays in milliseconds: writeSpeed is waited before each command byte, and readSpeed
        /// before each reply is read.
        /// </summary>
        public int writeSpeed;
        public int readSpeed;
        /// <summary>
        /// Set from another thread to end a move. The loop then stops, halts both axes and sets
        /// this back to false.
        /// </summary>
        public bool halt;
        /// <summary>
        /// Seconds spent in the polling loop of the last run.
        /// </summary>
        public double slewTime = 0;
        /// <summary>
        /// Multiplies both speed-change distances in the move thread. At its default of 0 both
        /// distances are 0, so an axis runs at speed 3 until it arrives.
        /// </summary>
        public int desacelerationRamp;
   
        public string statusGeneral;
        public string statusAR;
        public string statusDEC;
        /// <summary>
        /// Microsteps added or removed by the Postcorrect adjustment of the last move.
        /// </summary>
        public int statusCorrectedAR;
        public bool statusSlewing;


        /// <summary>
        /// Chooses the adjustment in the move thread. Postcorrect lengthens or shortens the RA move
        /// before it starts, and Median runs a second RA pass afterwards; other values do neither.
        /// </summary>
        public int errorCorrectionType = (int) valuesErrorCorrectionType.Postcorrect;

        /// <summary>
        /// True from moveNMicrostep until the move thread finishes, including when it ends with an
        /// error.
        /// </summary>
        public bool isSlewing;

        /// <summary>
        /// Keeps the Median second pass from starting a third one.
        /// </summary>
        private bool postCorrecting = false;


        #endregion
        #region contructors
        /// <param name="port">Set the serial port interface to communicate with DA1</param>
        public DA1GotoImp(ref SerialPort port)
        {
            InitValues();
            SetPort(ref port);

        }
        public DA1GotoImp()
        {
            InitValues();
        }
        /// <summary>
        /// Resets counters, reply buffers and coordinate arrays, so calling it again discards any
        /// stored source, target and last replies.
        /// </summary>
        private void InitValues()
        {
            thooths = 144; // nuemro de dientes de la corona de montura.
            writeSpeed = 150;
            readSpeed = 50;

            sourceMicrostepAR = 0;
            sourceMicrostepDEC = 0;
            actualMicrostepAR = 0;
            actualMicrostepDEC = 0;
            targetMicrostepAR = 0;
            targetMicrostepDEC = 0;

            // Array acting as a buffer to read the data from the serial port
            readBufferAR = new byte[3];
            readBufferDEC = new byte[3];

            source = new double[2];


            target = new double[2];

            statusSlewing = false;
            statusCorrectedAR = 0;

            isSlewing = false;
        }
        public void SetPort(ref SerialPort port)
        {
            this.port = port;
        }
        /// <summary>
        /// Waits writeSpeed ms, then sends the low byte of command. The wait and the log line
        /// happen even with no port.
        /// </summary>
        public void writeCommand(int command)
        {
            Thread.Sleep(writeSpeed);

            
            if(port!=null)
                port.Write(new byte[] { (byte)command }, 0, 1);
            Console.WriteLine("Escrito... " + command);
        }
        /// <summary>
        /// Sends the ask-clock command for one axis, waits 500 ms and reads the reply as backlash,
        /// gear code and speed. Surplus bytes are dropped from the front until three remain. With
        /// fewer than three, nothing is read: backlash and speed keep their values and gear stays
        /// as given.
        /// </summary>
        public void getControllerParams(bool axis, ref int backlash, ref int gear, ref int speed)
        {
            
            int temp_gear = -1;
            
            //Get param of the ar axis
            if (axis == true)
            {
                // Sending Characters, wait and readinr response
                writeCommand((byte)COMMAND.ASK_AR_CLOCK);
                Thread.Sleep(500);
                while (port.BytesToRead > 3)
                {
                    Console.Write(" Arreglando AR: Bytes por leer: " + port.BytesToRead + "\n");
                    port.ReadByte();
                }

                if (port.BytesToRead == 3)
                {
                    backlash = port.ReadByte();
                    temp_gear = port.ReadByte();
                    speed = port.ReadByte();
                }
            }
            else
            {
                // Sending Characters, wait and readinr response
                writeCommand((byte)COMMAND.ASK_DEC_CLOCK);
                Thread.Sleep(500);
                while (port.BytesToRead > 3)
                {
                    Console.Write(" Arreglando: Bytes por leer: " + port.BytesToRead + "\n");
                    port.ReadByte();
                }
                if (port.BytesToRead == 3)
                {
                    backlash = port.ReadByte();
                    temp_gear = port.ReadByte();
                    speed = port.ReadByte();
                }
                    
            }

            // Turns the gear code into a tooth count. A code not listed, or -1 when no reply was
            // read, leaves gear unchanged.
            switch(temp_gear)
            {
                case 15: gear=144; break;
                case 12: gear=180; break;
                case 9: gear=240; break;
                case 7: gear=300; break;
                case 6: gear=360; break;
                case 16: gear=135; break;

            }
        }
        /// <summary>
        /// Reads the reply to a preceding ASK status command into that axis's buffer. Older bytes
        /// are dropped until at most three remain. The AR branch reads only when exactly three
        /// bytes are waiting, and otherwise keeps the previous reply.
        /// </summary>
        public void readASKResult(bool axis)
        {
            

            // Timeout for correct transmision

            Thread.Sleep(readSpeed);
            while (port.BytesToRead > 3)
            {
                Console.Write(" Arreglando: Bytes por leer: " + port.BytesToRead + "\n");
                port.ReadByte();
            }
            // Get the data
            if (axis == true)
            {
                if (port.BytesToRead == 3)
                {
                    readBufferAR[0] = (byte)port.ReadByte();
                    readBufferAR[1] = (byte)port.ReadByte();
                    readBufferAR[2] = (byte)port.ReadByte();
                }
            }
            else
            {
                // Reads three bytes without checking the count, so it waits on the port until they
                // arrive or the port's read timeout throws.
                readBufferDEC[0] = (byte)port.ReadByte();
                readBufferDEC[1] = (byte)port.ReadByte();
                readBufferDEC[2] = (byte)port.ReadByte();

            }
        }

        public void setWriteSpeed(int ms)
        {
            writeSpeed = ms;
        }
        public int getWriteSpeed()
        {
            return writeSpeed;
        }

        public void setReadSpeed(int ms)
        {
            readSpeed = ms;
        }

        public int getReadSpeed()
        {
            return readSpeed;
        }

        public int getActualARMicrostep()
        {
            return byteToDecimal(readBufferAR);
        }

        public int getActualDECMicrostep()
        {
            return byteToDecimal(readBufferDEC);
        }

        /// <summary>
        /// Returns the live buffer array, so the next readASKResult changes what the caller holds.
        /// </summary>
        public byte[] getActualMicrostepByte(bool axis)
        {
            if (axis == true)
            {
                return readBufferAR;
            }
            else
            {
                return readBufferDEC;
            }
        }

        public int getSourceARMicrostep()
        {
            return this.sourceMicrostepAR;
        }

        public int getSourceDECMicrostep()
        {
            return this.sourceMicrostepDEC;
        }

        public int getTargetARMicrostep()
        {
            return this.targetMicrostepAR;
        }

        public int getTargetDECMicrostep()
        {
            return this.targetMicrostepDEC;
        }

        public void setActualARMicrostep(int value)
        {
            this.actualMicrostepAR = value;
        }

        public void setActualDECMicrostep(int value)
        {
            this.actualMicrostepDEC = value;
        }


        public void setActualMicrostepByte(bool axis, byte[] value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

       

        public void setSourceARMicrostep(int step)
        {
            sourceMicrostepAR = step;
        }

        public void setSourceDECMicrostep(int step)
        {
            sourceMicrostepDEC = step;
        }

        public void setTargetARMicrostep(int step)
        {
            targetMicrostepAR = step;
        }

        public void setTargetDECMicrostep(int step)
        {
            targetMicrostepDEC = step;
        }

        public void setTarget(double AR, double DEC)
        {
            target[0] = AR;
            target[1] = DEC;
        }

        public void setSource(double AR, double DEC)
        {
            source[0] = AR;
            source[1] = DEC;

            
        }

        public double[] getTarget()
        {
            return target;

        }

        public double[] getSource()
        {
            return source;

        }
        public int getSpeed(bool axis)
        {
            return 0;
        }

        /// <summary>
        /// Set the axis speed value
        /// </summary>
        /// <param name="axis">Axis to apply the movement</param>
        /// <param name="speed">Speed value (1-3)</param>
        public void setSpeed(bool axis, int speed)
        {

            // Only values above 3 raise the message box. A value matching none of the three SPEED
            // members sends nothing.
            if (speed <= 3)
            {
                if (axis == true)
                {
                    if (speed == (int)SPEED.SPEED_1) this.writeCommand((byte)COMMAND.RA_SPEED_1);
                    if (speed == (int)SPEED.SPEED_2) this.writeCommand((byte)COMMAND.RA_SPEED_2);
                    if (speed == (int)SPEED.SPEED_3) this.writeCommand((byte)COMMAND.RA_SPEED_3);

                }
                else
                {
                    if (speed == (int)SPEED.SPEED_1) this.writeCommand((byte)COMMAND.DEC_SPEED_1);
                    if (speed == (int)SPEED.SPEED_2) this.writeCommand((byte)COMMAND.DEC_SPEED_2);
                    if (speed == (int)SPEED.SPEED_3) this.writeCommand((byte)COMMAND.DEC_SPEED_3);
                }
            }
            else
            {
                MessageBox.Show("Velocidad desconocida, seleccione entre 1 y 3 ", "EQAlign DA1 Driver", MessageBoxButtons.OK, MessageBoxIcon.Hand); 
            }

        }

        /// <summary>
        /// Accepts only the four DIRECTION values; anything else shows a message and keeps the
        /// previous direction.
        /// </summary>
        public void setDirection(int dir)
        {
            if ( (dir == (int) DIRECTION.N)||(dir == (int) DIRECTION.S)||(dir == (int) DIRECTION.W)||(dir == (int) DIRECTION.E))
            {
               this.direction = dir;
            }

            else
            {
                MessageBox.Show("Sentido de movimiento desconocido", "EQAlign DA1 Driver", MessageBoxButtons.OK, MessageBoxIcon.Hand); 
            }

        }
        public int getActualDirection()
        {
            return this.direction;
        }

        /// <summary>
        /// Needs setSource and setTarget first. Works out both axis moves from the stored
        /// coordinates, sets the status texts and hands off to moveNMicrostep, so it returns while
        /// the mount is still moving.
        /// </summary>
        public void gotoTarget()
        {
            // Computing the ar movement.
            this.statusSlewing = true;

            int mAR;
            int mDEC;


            // Ra  se compara SIEMPRE en horas. La dif es el desplazamiento.
            double arDiff = (this.target[0] - this.source[0]);
            // Si la diferencia de Ra es < -12 la ar travesó las 12:00 horas y hay que normalizarla scumando 24h a la diferencia.
            // Es un poco CONFUSO.
            if (arDiff < -12) arDiff = arDiff + 24;
            // Wraps the RA gap into -12..12 hours so the shorter way round is taken. Source 1 h
            // and target 23 h give 22, which becomes -2: a west move of 30 degrees.
            if (arDiff > 12) arDiff = arDiff - 24;

            // Se calcula la diferencia en ar en grados
            double arDiffDegree = this.ar2deg(arDiff);

            // Se calcula la diferencia de la ar en microsteps
            double microstepsAR = this.deg2Microsteps(arDiffDegree);

            // el SENIDO se calcula comparando la diferencia  DE GRADOS  con 0.
            if (arDiffDegree > 0)
            {
                // A positive gap moves east, and a zero or negative one goes west. deg2Microsteps
                // already returns an unsigned count, so the status shows the distance without a
                // sign.
                mAR = (int)DIRECTION.E;

                this.statusAR = "Slewing R.A. east " + this.microsteps2deg((int)(microstepsAR)) + " degrees";
                this.statusGeneral = "Stepping...";
                
            }
            else
            {
                mAR = (int)DIRECTION.W;
                this.statusAR = "Slewing R.A. west " + this.microsteps2deg((int)(microstepsAR)) + " degrees";
                this.statusGeneral = "Stepping...";
                
            }


            // Computing the dec movement.
            double decDiff = this.target[1] - this.source[1];

            // Se calcula la diferencia de dicn en microsteps
            double microstepsDEC = this.deg2Microsteps(decDiff);

            // The DEC direction comes from comparing the coordinates, and the step count is
            // unsigned either way. Equal values count as north.
            if (this.target[1] < this.source[1])
            {
                mDEC = (int)DIRECTION.S;
                this.statusDEC = "Slewing DEC south " + this.microsteps2deg((int)(microstepsDEC)) + " degrees";
                this.statusGeneral = "Stepping...";
                
            }
            else
            {
                mDEC = (int)DIRECTION.N;
                this.statusDEC = "Slewing DEC north " + this.microsteps2deg((int)(microstepsDEC)) + " degrees";
                this.statusGeneral = "Stepping...";
                
            }


            // Computing the GOTO movement
            this.moveNMicrostep(mAR, mDEC, (int)microstepsAR, (int)microstepsDEC);

        }


        /// <param name="data"></param> Valor en decimar
        public int byteToDecimal(byte[] data)
        {
            // Reads the three bytes as one big-endian unsigned number from 0 to 16777215: [1, 2,
            // 3] gives 65536 + 512 + 3 = 66051. Any other length gives 0.
            int dec = 0;
            if (data.Length == 3)
            {
                dec = data[0] * 256 * 256 + data[1] * 256 + data[2];
                return dec;
            }
            return 0;
        }

        /// <summary>
        /// Stores the move in the fields the worker thread reads, clears halt, marks the mount
        /// slewing and starts a new thread on each call.
        /// </summary>
        public void moveNMicrostep(int directionAR, int directionDEC, int microstepsAR, int microstepsDEC)
        {
            this.microstepsAR = microstepsAR;
            this.microstepsDEC = microstepsDEC;
            this.directionAR = directionAR;
            this.directionDEC = directionDEC;

            this.halt = false;
            this.isSlewing = true;

            Thread thread = new Thread(new ThreadStart(this.moveNMicrostep_Thread));
            thread.Start();
        }

        /// <summary>
        /// Runs one whole move. It reads the controller speeds, takes each axis's start position
        /// and sets its target. It then polls until both axes arrive or halt is set, and finally
        /// stops both axes and restores their speeds.
        /// </summary>
        public void moveNMicrostep_Thread()
        {
            if (port == null)
                return;

            DateTime startTime,endTime;

            int ar_speed=0,dec_speed=0,gear=0;
            try
            {
                // Only the speed results are used, at the end, to restore each axis's speed.
                getControllerParams(true, ref gear, ref gear, ref ar_speed);
                getControllerParams(false, ref gear, ref gear, ref dec_speed);
            

                // An axis with zero steps counts as already arrived. It is never polled and gets
                // only the final halt and speed commands.
                bool arHalt = (microstepsAR == 0);
                bool decHalt = (microstepsDEC == 0);
                int sourceAR = 0, targetAR = 0;
                int sourceDEC = 0, targetDEC = 0;
                int actualAR = 0, actualDEC = 0;


                setActualARMicrostep(0);
                setActualDECMicrostep(0);
                setTargetARMicrostep(0);
                setTargetDECMicrostep(0);

                // Speed-change distances. With 144 teeth, hours2microsteps of 1/3600 h is 10, so
                // desacelerationRamp 1 gives 20 and 80 microsteps. Within the first the axis runs
                // at speed 1, up to the second at speed 2, and beyond it at speed 3.
                int maxAccuracyError = 2 * this.hours2microsteps(2.0 / 3600.0 / 2.0) * desacelerationRamp;
                int minAccuracyError = 8 * this.hours2microsteps(2.0 / 3600.0 / 2.0) * desacelerationRamp;

                
                
                // Actuliza la posición de eqalign. Plantea un movimeinto ORDEN
                if (arHalt != true)
                {
                    
                    writeCommand((byte)COMMAND.ASK_AR_STATUS);
                    // Recibe la posición inicial ASK_AR
                    readASKResult(true);
                    // The start position is the controller's count, and targets are offsets from
                    // it: counting up for west and down for east.
                    setSourceARMicrostep(getActualARMicrostep());
                    
                   

                    switch (directionAR)
                    {
                        case (int)DIRECTION.W:
                            // No es importanete actual hacia delante, hacia atrás o estando en el punto d destino. Aumenta el contador.
                            // no distingue entre acelerar o deacelerar. COMO SIEMPRE GIRA POR EL OESTE...
                            // El sentido no cambia nunca, es eterno
                            setTargetARMicrostep(getActualARMicrostep() + microstepsAR);
                            break;
                        case (int)DIRECTION.E:
                            // Aqu+i sentido de calculo es distinto, ESTE cuenta hacia atrás 
                            setTargetARMicrostep(getActualARMicrostep() - microstepsAR);
                            break;
                    }

                    // Correcion por velocidades
                    if (errorCorrectionType == (int)valuesErrorCorrectionType.Postcorrect)
                    {
                        int tmpA = 0;
                        int tmpB = 0;
                        int tmpC = 0;
                        // Splits the RA distance into a last stretch of up to maxAccuracyError at
                        // rate 2, the next stretch of up to minAccuracyError at rate 8, and the
                        // rest at rate 128. With desacelerationRamp 1 and 76800 steps, the parts
                        // are 20, 80 and 76700.
                        if (microstepsAR < maxAccuracyError)
                        {
                            tmpA = 0;
                            tmpC = 0;
                            tmpB = microstepsAR;
                        }
                        else if (microstepsAR < minAccuracyError + maxAccuracyError)
                        {
                            tmpA = 0;
                            tmpC = microstepsAR - maxAccuracyError;
                            tmpB = maxAccuracyError;
                        }
                        else
                        {
                            tmpA = microstepsAR - minAccuracyError - maxAccuracyError;
                            tmpC = minAccuracyError;
                            tmpB = maxAccuracyError;
                        }


                        // tmpD is how far RA moves at 15 degrees per hour during the time each
                        // part takes at its rate. West lengthens the move by it and east shortens
                        // it, and the target is recomputed from the same start count.
                        int tmpD = this.desplazamientoAR(this.microsteps2time(tmpA, 128)) +
                                    this.desplazamientoAR(this.microsteps2time(tmpC, 8)) +
                                    this.desplazamientoAR(this.microsteps2time(tmpB, 2));
                        
                        switch (directionAR)
                        {
                            case (int)DIRECTION.W:
                                // No es importanete actual hacia delante, hacia atrás o estando en el punto d destino. Aumenta el contador.
                                // no distingue entre acelerar o deacelerar. COMO SIEMPRE GIRA POR EL OESTE...
                                // El sentido no cambia nunca, es eterno
                                this.microstepsAR += tmpD;
                                setTargetARMicrostep(getActualARMicrostep() + microstepsAR);
                                break;
                            case (int)DIRECTION.E:
                                // Aqu+i sentido de calculo es distinto, ESTE cuenta hacia atrás 
                                this.microstepsAR -= tmpD;
                                setTargetARMicrostep(getActualARMicrostep() - microstepsAR);
                                break;
                        }

                        this.statusCorrectedAR = tmpD;
                        Console.Write("Corregidos por anticipación... "+tmpD+" pasos\n");

                    }
                }
                
                // Actualiza la posición de eqalign
                if (decHalt != true)
                {
                    writeCommand((byte)COMMAND.ASK_DEC_STATUS);
                    // Recibe la posición inicial DEC
                    readASKResult(false);
                    setSourceDECMicrostep(getActualDECMicrostep());

                    // Comprueba cuantos microsteps faltan en DEC
                    switch (directionDEC)
                    {
                        case (int)DIRECTION.N:
                            setTargetDECMicrostep(getActualDECMicrostep() + microstepsDEC);
                            break;
                        case (int)DIRECTION.S:
                            setTargetDECMicrostep(getActualDECMicrostep() - microstepsDEC);
                            break;
                    }
                }
                int actualSpeedAR = 0;
                int actualSpeedDEC = 0;


                // Each pass polls AR, then DEC, once. An axis is marked arrived only when it
                // reaches or passes its target, while halt ends the loop for both.
                startTime = DateTime.Now;
                while ((arHalt == false || decHalt == false) && halt == false)
                {
                    // Loop AR
                    
                    // SE IMPLEMETAN LAS VELOCIDADES 1,2 Y 3 dependiendo de la lejanía al destino
                    if (this.halt == false && arHalt == false && (directionAR == (int)DIRECTION.W || directionAR == (int)DIRECTION.E))
                    {

                        // Recibe la posición actual
                        writeCommand((byte)COMMAND.ASK_AR_STATUS);
                        readASKResult(true);
                        actualAR = this.getActualARMicrostep();
                        targetAR = this.getTargetARMicrostep();

                        Console.WriteLine("AR: " + actualAR + "-->" + targetAR);


                        // Comprueba si ya ha alcanzado el destino AR. Paramos la AR.
                        if (directionAR == (int)DIRECTION.W && actualAR >= targetAR ||
                           directionAR == (int)DIRECTION.E && actualAR <= targetAR)
                        {
                            // Para la ar.
                            writeCommand((byte)COMMAND.HALT_AR);


                            // Passing the target counts as arrival: west stops once the count is
                            // at or above the target, east once it is at or below.
                            arHalt = true;
                        }
                        else
                        {

                            // A speed change is sent as halt, then the new speed, then the
                            // direction value itself as a command byte. It is sent only when the
                            // wanted speed differs from actualSpeedAR, so steady running sends no
                            // motion commands.
                            if (Math.Abs((int)(targetAR - actualAR)) <= maxAccuracyError && actualSpeedAR != (int)COMMAND.RA_SPEED_1)
                            {
                                actualSpeedAR = (int)COMMAND.RA_SPEED_1;
                                writeCommand((byte)COMMAND.HALT_AR);
                                writeCommand((byte)COMMAND.RA_SPEED_1);
                                writeCommand((byte)directionAR);

                            }
                            else if (Math.Abs((int)(targetAR - actualAR)) > maxAccuracyError && Math.Abs((int)(targetAR - actualAR)) <= minAccuracyError && actualSpeedAR != (int)COMMAND.RA_SPEED_2)
                            {
                                // Si no, y está más cerca que la distancia corta del eje --> velocidad 2.SENTIDO NATUTAL
                                
                                actualSpeedAR = (int)COMMAND.RA_SPEED_2;
                                
                                writeCommand((byte)COMMAND.HALT_AR);
                                writeCommand((byte)COMMAND.RA_SPEED_2);
                                writeCommand((byte)directionAR);

                            }
                            else if (Math.Abs((int)(targetAR - actualAR)) > minAccuracyError && actualSpeedAR != (int)COMMAND.RA_SPEED_3)
                            {
                                actualSpeedAR = (int)COMMAND.RA_SPEED_3;
                                
                                writeCommand((byte)COMMAND.HALT_AR);
                                writeCommand((byte)COMMAND.RA_SPEED_3);
                                writeCommand((byte)directionAR);
                            
                            }

                        }


                    }

                    // Loop DEC
                    
                    if (this.halt == false && decHalt == false && (directionDEC == (int)DIRECTION.N || directionDEC == (int)DIRECTION.S))
                    {

                        writeCommand((byte)COMMAND.ASK_DEC_STATUS);
                        readASKResult(false);

                        actualDEC = this.getActualDECMicrostep();
                        targetDEC = this.getTargetDECMicrostep();
                        Console.WriteLine("DEC: " + actualDEC + "-->" + targetDEC);

                        if (directionDEC == (int)DIRECTION.N && actualDEC >= targetDEC ||
                            directionDEC == (int)DIRECTION.S && actualDEC <= targetDEC)
                        {

                            // Para DEC.

                            writeCommand((byte)COMMAND.HALT_DEC);
                            decHalt = true;


                        }
                        else
                        {
                            
                            // Same stepped slowdown as RA, using the DEC speed commands.
                            if (Math.Abs((int)(targetDEC - actualDEC)) <= maxAccuracyError && actualSpeedDEC != (int)COMMAND.DEC_SPEED_1)
                            {
                                actualSpeedDEC = (int)COMMAND.DEC_SPEED_1;

                                writeCommand((byte)COMMAND.HALT_DEC);
                                writeCommand((byte)COMMAND.DEC_SPEED_1);
                                writeCommand((byte)directionDEC);

                            }
                            else if (Math.Abs((int)(targetDEC - actualDEC)) > maxAccuracyError && Math.Abs((int)(targetDEC - actualDEC)) <= minAccuracyError && actualSpeedDEC != (int)COMMAND.DEC_SPEED_2)
                            {
                                // Si no, y está más cerca que la distancia corta del eje --> velocidad 2.SENTIDO NATUTAL

                                actualSpeedDEC = (int)COMMAND.DEC_SPEED_2;

                                writeCommand((byte)COMMAND.HALT_DEC);
                                writeCommand((byte)COMMAND.DEC_SPEED_2);
                                writeCommand((byte)directionDEC);

                            }
                            else if (Math.Abs((int)(targetDEC - actualDEC)) > minAccuracyError && actualSpeedDEC != (int)COMMAND.DEC_SPEED_3)
                            {
                                actualSpeedDEC = (int)COMMAND.DEC_SPEED_3;

                                writeCommand((byte)COMMAND.HALT_DEC);
                                writeCommand((byte)COMMAND.DEC_SPEED_3);
                                writeCommand((byte)directionDEC);

                            }
                        }

                    }

                }
                    
                // slewTime covers only the polling loop, not the setup reads before it.
                endTime = DateTime.Now;
                TimeSpan TSTime = endTime - startTime;
                this.slewTime = TSTime.TotalSeconds;
                
                // Para los ejes y alcanza el destino.
                writeCommand((byte)COMMAND.HALT_AR);
                writeCommand((byte)COMMAND.HALT_DEC);
                // Cleared so the next move, or the Median pass below, is not stopped at once.
                this.halt = false;

                // Median runs the body again on this thread, for the RA drift during the slew,
                // with DEC at 0 and the same RA direction. postCorrecting keeps that pass from
                // starting another, and the pass overwrites slewTime and the status when it ends.
                if (errorCorrectionType == (int)valuesErrorCorrectionType.Median && !this.postCorrecting)
                {
                    
                    Console.Write("Postcorregir... " + this.desplazamientoAR((double)slewTime) + " pasos");
                    this.postCorrecting = true;
                    this.microstepsAR = this.desplazamientoAR((double)slewTime);
                    this.microstepsDEC = 0;
                    this.moveNMicrostep_Thread();
                    this.postCorrecting = false;
                    this.isSlewing = true;
                        
                        
                        
                }

                this.statusSlewing = false;
                
                // Restores each axis's speed from the speed byte read before the move; a value
                // without a case falls back to speed 3.
                switch(ar_speed)
                {
                    case 120: this.writeCommand((byte)COMMAND.RA_SPEED_1); break;
                    case 30: this.writeCommand((byte)COMMAND.RA_SPEED_2); break;
                    case 1: this.writeCommand((byte)COMMAND.RA_SPEED_3); break;
                    default: this.writeCommand((byte)COMMAND.RA_SPEED_3); break;
                }
                switch (dec_speed)
                {
                    case 130: this.writeCommand((byte)COMMAND.DEC_SPEED_1); break;
                    case 32: this.writeCommand((byte)COMMAND.DEC_SPEED_2); break;
                    case 2: this.writeCommand((byte)COMMAND.DEC_SPEED_3); break;
                    default: this.writeCommand((byte)COMMAND.DEC_SPEED_3); break;
                }


                string txt = "";
                // Accuracy is actual minus target, so an overshoot shows as positive for west or
                // north and negative for east or south.
                txt = "Target reached: " +
                        "\nR.A.: " + actualAR + "-->" + targetAR + " Accuracy: " + (actualAR - targetAR) +
                        "\nDEC: " + actualDEC + "-->" + targetDEC + " Accuracy: " + (actualDEC - targetDEC);

                statusGeneral = txt;

            }
            catch (Exception ex)
            {
                // Any error during the move ends it with a message box; isSlewing is still cleared
                // below.
                MessageBox.Show("Comunication error. check DA1 connection and PC-GUIDE mode: " + ex.Message, "EQAlign DA1 Driver", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
            this.isSlewing = false;
        }
        /// <param name="deg"></param> Entrada en Decimal
        public int deg2Microsteps(double deg)
        {
            // With 144 teeth one degree is about 2560 microsteps. The sign is dropped, so
            // direction must be tracked separately.
            return (int)Math.Abs((4 * this.thooths * deg) / (0.225));
        }
        /// <param name="microsteps"></param> Entrada en microsteps
        /// <returns></returns> Salidaen grados decimal
        public double microsteps2deg(int microsteps)
        {
            // Inverse of deg2Microsteps without truncation: with 144 teeth, 2560 gives about 1
            // degree.
            return ((double)microsteps * 0.225 / (4 * this.thooths));
        }
        public double microsteps2hours(int microsteps)

        {
            return 0;
        }
        public int hours2microsteps(double hours)
        {
            // Treats hours as RA at 15 degrees per hour: with 144 teeth one hour is about 38400
            // microsteps. The result is unsigned and truncated toward zero.
            return (int)Math.Abs((4 * this.thooths * hours*15 / (0.225)));
        }
        public double microsteps2time(int microsteps, int speed)
        {
            double temp = 0;

            // pasar de  grados  microsteps a tiempo tenemos que saber la velocidad de movimiento..( movimiento total / velocidad deseada).
            temp = (double)microsteps / this.hours2microsteps(speed);
            
            return (temp * 3600);

            
        }
        public double ar2deg(double ar)
        {
            return ar * 15.0;
        }
        public double coordinates2decimal(double[] coordinates)
        {
            // Joins [whole, minutes, seconds] into one decimal value: [10, 30, 36] gives 10.51.
            // Needs at least three elements.
            return coordinates[0] + coordinates[1] / 60D + coordinates[2] / 3600D;
        }
        public double[] diffCoordinates(double[] source, double[] dest)
        {
            // Subtracts sexagesimal triples with borrowing and changes dest in place. For source
            // [1, 50, 40] and dest [3, 10, 20], the seconds borrow to 80 and the minutes drop to
            // 9; the minutes then borrow to 69 and the hours drop to 2, giving [1, 19, 40].
            double[] result = new double[3];

            if (dest[2] < source[2])
            {
                dest[2] = dest[2] + 60;
                dest[1]--;
            }
            if (dest[1] < source[1])
            {
                dest[1] = dest[1] + 60;
                dest[0]--;
            }
            result[2] = dest[2] - source[2];
            result[1] = dest[1] - source[1];
            result[0] = dest[0] - source[0];

            return result;
        }


        public int desplazamientoAR(double time)
        {
            // Microsteps RA covers in the given number of seconds at 15 degrees per hour; 60 s is
            // about 640.
            return this.hours2microsteps((double)time/3600D);
        }

        public int getStatusMovement()
        {
            // Progress percentage over both axes, measured from the recorded source counts to the
            // last replies and rounded. Returns 0 when the move has no steps; 250 of 1000 RA steps
            // gives 25.
            int targetMicroSteps = this.microstepsAR + this.microstepsDEC;

            // Busca los microsteps actuales.
            int actualMicroSteps = Math.Abs(this.getSourceARMicrostep() - this.getActualARMicrostep()) + Math.Abs(this.getSourceDECMicrostep() - this.getActualDECMicrostep());

            if (targetMicroSteps == 0)
                return 0;

            return (int)(Math.Round((double)actualMicroSteps / targetMicroSteps * 100));



        }

        public enum valuesErrorCorrectionType : int
        {
            Precorrect = 0,
            Postcorrect = 1,
            Median = 2,
            None = 3,
        }

        #endregion
    }
    

    
}
