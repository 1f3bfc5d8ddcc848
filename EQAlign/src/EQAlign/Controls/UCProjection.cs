using System;
using System.Threading;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using RENLALIO.Projection;
using RENLALIO.Database;
using RENLALIO.Astronomy;
using RENLALIO.Astronomy.Ephemerids;
using RENLALIO.Devices;

namespace EQAlign.Controls
{
    public class UCProjection : UserControl
    {

        public event UserTarget TargetTacked;
        public event UserTarget SlewTarget;

        public bool ContinueUpdatingTime { get; set; }

        public DateTime dateChart { get; set; }
        public bool CelestialPlanar { get; set; }

        private PStar cursorPos;
        private float zoom = 1f;
        private float zoommax = 200f;

        public RENLALIO.Projection.eStarRegion Zone { get; set; }

        public bool ShowInfo { get; set; }

        private Bitmap bmpMoon;
        private double JDChart;
        private Bitmap lastChart;
        private RENLALIO.Astronomy.Ephemerids.Ephemerids eph;
        private CoordsTime tm;


        public RENLALIO.Projection.Projection SkyChart { get; set; }

        public RENLALIO.Database.eqDatabase Database { get; set; }

        private RENLALIO.Projection.PStar currentObj = null;
        private System.ComponentModel.IContainer components = null;


        public UCProjection()
        {
            InitializeComponent();
            ShowInfo = true; // primera vez que llamamos al tootip con la info del objeto seleccionado con ratón
            CelestialPlanar = false;
            ContinueUpdatingTime = true;
            eph = new RENLALIO.Astronomy.Ephemerids.Ephemerids();
            tm = new CoordsTime();
            Zone = RENLALIO.Projection.eStarRegion.None;
            cursorPos = new RENLALIO.Projection.PStar();

            //cargamos el Bitmap con la iamgen de la luna
            Assembly a = Assembly.GetExecutingAssembly();
            a = Assembly.GetExecutingAssembly();
            string n = Assembly.GetExecutingAssembly().GetName().Name;
            // The PNG must be embedded under the assembly's name plus ".Resources.full_moon.png",
            // or the stream is missing.
            bmpMoon = new Bitmap(a.GetManifestResourceStream(n + ".Resources.full_moon.png"));
        }

        /// <summary>
        /// The wheel is subscribed only if a parent form exists when Load runs.
        /// </summary>
        private void UCProjection_Load(object sender, EventArgs e)
        {
            //añadimos un mouse_whell para el zoom,
            if (this.ParentForm != null)
                this.ParentForm.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.MouseWheel2);
            //Solo cuando lo estoy visualizando si no no puedo hacer scroll por la hoja.
        }
        public void Start()
        {
            // The date is set before the first image because getImage draws from dateChart.
            SetDate(DateTime.Now.ToUniversalTime());
            getImage();

            timer2.Interval = 60000; //  cada minuto me repinta la carta
            timer2.Start();

            timer1.Interval = 300000; //  cada 5 minutos me actualiza la hora y fase de la luna
            timer1.Start();
            picProjection.Focus();
        }
        public void Stop()
        {
            timer1.Stop();
            timer2.Stop();
        }

        //este timer es para actualizar la hora y la fase de la luna. Cada 5 minutos.
        private void timer1_Tick(object sender, EventArgs e)
        {
            //estoy en UTC
            if (SkyChart != null && ContinueUpdatingTime) SetDate(System.DateTime.Now.ToUniversalTime());
        }

        //este timer es para repintar la carta. Cada minuto.
        private void timer2_Tick(object sender, EventArgs e)
        {
            if (ContinueUpdatingTime) getImage();
        }
        /// <summary>
        /// Setea la fecha de la carta y actualiza la imagen de la fase de la luna.
        /// </summary>
        public void SetDate(DateTime dt)
        {
            // The previous date is kept before it is overwritten so the gap checked below can be
            // measured.
            DateTime oldDtChart = dateChart;
            dateChart = dt;

            // The ephemeris must have the chart's observatory before the moon is computed, so
            // SkyChart has to be set before Start or SetDate is called.
            eph.Observatory = SkyChart.Observatory;

            DateTime loc = dt.ToLocalTime();

            // Time of day as fractional hours, e.g. 14:30:36 gives 14 + 0.5 + 0.01 = 14.51.
            double h = dt.Hour + dt.Minute / 60.0 + dt.Second / 3600.0;
            //julian day
            double JD = tm.JulianDay(dt.Day, dt.Month, dt.Year, h);

            RENLALIO.Astronomy.Ephemerids.TPlanetData[] plHeader = new RENLALIO.Astronomy.Ephemerids.TPlanetData[10];
            // Only slot 3 of this array is filled and read. The phase is truncated to int before
            // drawing.
            eph.Moon(JD, ref plHeader[3]);

            //si no hay imagen la primera vez, es nula
            if (pbMoonPhase.Image == null || dateChart.Subtract(oldDtChart).TotalMinutes > 30)
            {
                // The moon picture is rebuilt only on the first call, when no image exists yet, or
                // when the new chart date is more than 30 minutes after the previous one. With the
                // 5-minute timer that is about every seventh tick.
                Bitmap moonBitmap = SkyChart.GetMoonFase(new RectangleF(0, 0, bmpMoon.Width, bmpMoon.Height), (int)plHeader[3].phase, bmpMoon);
                pbMoonPhase.Image = (Image)moonBitmap;
            }
        }

        public void TestFase(int fase)
        {
            // cargamos el Bitmap con la iamgen de la luna
            Assembly a = Assembly.GetExecutingAssembly();
            var bitmapMoon = SkyChart.GetMoonFase(new RectangleF(0, 0, bmpMoon.Width, bmpMoon.Height), fase, bmpMoon);
            pbMoonPhase.Image = (Image)bitmapMoon;
        }

        public void getImage(bool set_current_time = false)
        {
            // A zero-sized box or a missing chart skips drawing entirely.
            if (picProjection.Width == 0 || picProjection.Height == 0 || SkyChart == null) return;

            DateTime dt = dateChart;
            //Si queremos pintar con la hora actual del sistema.
            if (set_current_time)
            {
                DateTime startPaintTime = DateTime.Now;
                dt = DateTime.Now.ToUniversalTime();
                // Painting with the current time turns automatic updating back on.
                ContinueUpdatingTime = true;
            }

            double h = dt.Hour + dt.Minute / 60.0 + dt.Second / 3600.0;
            JDChart = tm.JulianDay(dt.Day, dt.Month, dt.Year, h);
            getImage(JDChart);

        }

        private void getImage(double JD)
        {
            Bitmap bmp;
            // The planar chart is sized from the control width and is half as tall, e.g. 650 wide
            // gives 650 by 325. No target is drawn on it.
            if (CelestialPlanar)
            {
                SkyChart.ProjectionType = RENLALIO.Projection.eProjectionType.CelestialPlanar;
                //hacemos la proyeccion
                lastChart = SkyChart.getGraph(JD, (int)this.Width, this.Width / 2, zoom);
                //dejamos la lastChart sin modificar y usamos una copia para hacer el dibujo
                bmp = lastChart.Clone() as Bitmap;
            }
            else
            {
                //depende de la zona del zenit que me lleguen los datos hago un projection type u otro dependiendo de dónde sea.
                switch (Zone)
                {
                    case RENLALIO.Projection.eStarRegion.East:
                        SkyChart.ProjectionType = RENLALIO.Projection.eProjectionType.HA18;
                        break;
                    case RENLALIO.Projection.eStarRegion.West:
                        SkyChart.ProjectionType = RENLALIO.Projection.eProjectionType.HA6;
                        break;
                    case RENLALIO.Projection.eStarRegion.Meridian:
                        SkyChart.ProjectionType = RENLALIO.Projection.eProjectionType.Meridian;
                        break;
                    case RENLALIO.Projection.eStarRegion.Pole:
                        SkyChart.ProjectionType = RENLALIO.Projection.eProjectionType.Polar;
                        break;
                    default:
                        SkyChart.ProjectionType = RENLALIO.Projection.eProjectionType.Planisphaerium;
                        break;
                }
                //hacemos la proyeccion
                if (lastChart != null) lastChart.Dispose();

                // lastChart stays free of target marks. Only the clone gets the target drawn, so
                // RefreshTarget can redraw the target on a fresh copy without reprojecting.
                lastChart = SkyChart.getGraph(JD, picProjection.Width, picProjection.Height, zoom);
                // primero pintamos la carta suelta para poder pintar los objetos PermanentAdd
                //PERO, como PermanentAdd puede hacer que el cursor del mouse
                //vaya un poco retrasado dejamos la lastChart sin modificar y usamos una copia para hacer el dibujo
                bmp = lastChart.Clone() as Bitmap;
                SkyChart.DrawTarget(JD, ref bmp, false);
            }

            // The PictureBox does not dispose a replaced image, so the old bitmap is released
            // here.
            if (picProjection.Image != null)
                picProjection.Image.Dispose();
            picProjection.Image = (Image)bmp;
            // Keeps the moon box 10 px from the right edge, e.g. 650 - 56 - 10 = 584.
            pbMoonPhase.Left = picProjection.Width - pbMoonPhase.Width - 10;
        }

        private void picProjection_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void picProjection_MouseMove(object sender, MouseEventArgs e)
        {
            //solo detecta el movimiento para utilzarlo en el click
            if (SkyChart != null)
            {
                string info = "";
                // LocateObject fills cursorPos with the coordinates under the pointer. SetTarget
                // later copies from cursorPos, so the context-menu actions use the last mouse-move
                // position.
                PStar s = SkyChart.LocateObject(JDChart, e.X, e.Y, ref cursorPos);
                if (s != null)
                {
                    info = SkyChart.GetInfo(JDChart, s);
                }
                // The tooltip is set only when its text changes, so it is not reset on every pixel
                // of movement.
                if (ShowInfo && info != toolTip1.GetToolTip((Control)picProjection)) toolTip1.SetToolTip((Control)picProjection, info);
            }
        }
        private void picProjection_MouseUp(object sender, MouseEventArgs e)
        {
            string info = "";
            PStar s = SkyChart.Target;
            // s is the chart's own Target object, so the field copies below change the target in
            // place.
            PStar locatedStar = SkyChart.LocateObject(JDChart, e.X, e.Y, ref s);
            //si hay alguna estrella en la cercania del mouse up entonces seteamos el tooltip      
            if (locatedStar != null)
            {
                currentObj = locatedStar;
                info = SkyChart.GetInfo(JDChart, locatedStar);
                //s parece que tiene que tener los siguientes campos obligatorios
                //DateRA, DateDC, RA y DC con estos cuatro elementos puedo mover
                s.DateRA = locatedStar.DateRA;
                s.DateDC = locatedStar.DateDC;
                s.RA = locatedStar.RA;
                s.DC = locatedStar.DC;
            }

            //para que me pinte todo el listado de planetas, DSO y permanentstars.
            SkyChart.getTargetStars(tm.JulianDay(dateChart));
            //modifico el nombre del targetStar para verlo en el click right
            if (locatedStar != null && locatedStar.Name != "")
            {
                // The item is found by its designer name "mnCenter". Renaming it makes IndexOfKey
                // return -1.
                cntxtMenu.Items[cntxtMenu.Items.IndexOfKey("mnCenter")].Text = "Center " + locatedStar.Name;
            }

            if (e.Button == MouseButtons.Left)
            {
                //tm set location 
                tm.Observatory = SkyChart.Observatory;
                //cogemos las coordenadas del centro de la carta
                double NAz = 0, NAlt = 0;
                // The target is only accepted when it is above the horizon (altitude greater than
                // 0).
                tm.Equatorial2Horizontal(tm.JulianDay(dateChart), s.DateRA, s.DateDC, ref NAz, ref NAlt);
                if (NAlt > 0)
                {
                    try
                    {
                        //We have changed the chart center
                        //This will prompt creation of a new target
                        TargetTacked(s);
                    }
                    catch (System.Exception ex)
                    {
                        Console.WriteLine("EQAlign error: " + ex.Message);
                    }
                    // At zoom 1.5 or less the chart is not redrawn after picking a target.
                    if (zoom > 1.5) getImage();// recenter chart if zoomed
                }

            }
        }
        private void chkProjChart_CheckedChanged(object sender, System.EventArgs e)
        {
            //cuando hago el cambio de zoom llamo a esto para que me repinte
            getImage();
        }

        private void MouseWheel2(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int value = e.Delta;
            // The wheel handler is attached to the parent form, so it fires even while this
            // control is hidden.
            if (!this.Visible) return;
            if (value < 0 && zoom > 1)
            {
                zoom -= GetNextDeltaZoom(zoom);
                getImage();
            }
            else if (value > 0)
            {
                zoom += GetNextDeltaZoom(zoom);
                getImage();
            }
        }

        public void ZoomIn()
        {
            zoom += GetNextDeltaZoom(zoom);
            //vigilamos que el zoom no se salga de rango
            if (zoom > zoommax) zoom = zoommax;
            getImage();
        }
        public void ZoomOut()
        {
            zoom -= GetNextDeltaZoom(zoom);
            if (zoom < 1) zoom = 1;
            getImage();
        }


        public void ResetZoom()
        {
            zoom = 1f;
            getImage();
        }
        public void RequestZone(RENLALIO.Projection.eStarRegion location)
        {
            Zone = location;
            // Choosing a region resets zoom to 1 so the region is shown whole. None keeps the
            // current zoom.
            if (location != RENLALIO.Projection.eStarRegion.None)
                zoom = 1f;

            //el traer los dos botones header  y meridian
            //requiere hacer un initital zoom si estas zoomed, de lo contrario
            //no se ve el button.
            CelestialPlanar = false;
            getImage();
        }
        private float GetNextDeltaZoom(float z)
        {
            // The step is 9% of the current zoom, so each step scales by the same ratio: 1 goes to
            // 1.09, 10 to 10.9. ZoomOut from 1.09 gives 0.9919, which is clamped to 1.
            return (0.09f * z);
        }

        private void cmdLoadCometsAsteroids_Click(object sender, System.EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            SkyChart.LoadSolarSys();
            getImage();
            Cursor = Cursors.Default;
        }

        private void cntxtMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            switch (e.ClickedItem.Name)
            {
                case "mnZoomPlus":
                    // Menu zoom moves by whole units, unlike the 9% steps of the wheel and
                    // buttons.
                    zoom = zoom + 1;
                    getImage();
                    break;
                case "mnZoomMinus":
                    zoom = zoom - 1;
                    if (zoom < 1) zoom = 1;
                    getImage();
                    break;
                case "mnCenter":
                    //me llega todos los datos de la estrella seleccionada en coordenadas horizontales yecuatoriales
                    //configuro el target.
                    SetTarget();
                    // SetTarget copies DateRA, DateDC, RA and DC from cursorPos into the target
                    // before the event is raised.
                    if (TargetTacked != null) TargetTacked.Invoke(SkyChart.Target);
                    //pongo el target en el centro de la carta
                    getImage();
                    break;
                case "mnGOTO":
                    SetTarget();
                    if (SlewTarget != null) SlewTarget.Invoke(SkyChart.Target);
                    break;
                case "mnDimensions":
                    //seteamos el target
                    SetTarget();
                    SetDimensions();
                    break;
            }
        }

        public void RefreshTarget(bool dso = false)
        {
            try
            {
                // This needs a lastChart from an earlier getImage. Failures are swallowed and the
                // current image is kept.
                var bmp = (Bitmap)lastChart.Clone();
                SkyChart.DrawTarget(JDChart, ref bmp, dso);
                if (picProjection.Image != null) picProjection.Image.Dispose();
                picProjection.Image = bmp;
            }
            catch (System.Exception ex)
            {
                string msg = ex.Message;
            }
        }

        //aquí hemos llegado despues de hacer un right_click sobre un objeto celeste que puede ser:
        // - mnCenter - lo queremos centrar en la carta.
        // - mnGOTO - lo queremos mover con el telescopio.
        // - mnDimensions - queremos editar sus dimensiones para verlo en la carta.
        private void SetTarget()
        {
            //me llega todos los datos de la estrella seleccionada en coordenadas horizontales yecuatoriales
            //configuro el target.
            SkyChart.Target.DateRA = cursorPos.DateRA;
            SkyChart.Target.DateDC = cursorPos.DateDC;
            SkyChart.Target.RA = cursorPos.RA;
            SkyChart.Target.DC = cursorPos.DC;
        }

        //Movemos con right_click un objeto celeste y queremos modificar sus dimensiones.
        private void SetDimensions()
        {
            // currentObj is set only by a mouse-up over a located object. Objects with an empty Id
            // are not stored, so they cannot be edited.
            if (Database != null && currentObj != null && currentObj.Id != "")
            {
                frmObject frmObj = new frmObject();
                frmObj.Dimensions = currentObj.Dimensions;
                if (frmObj.ShowDialog() == DialogResult.OK)
                {
                    // The object and the database are updated only when the dialog returns OK.
                    currentObj.Dimensions = frmObj.Dimensions;
                    //actualizamos la base de datos
                    Database.UpdateDimension(currentObj.Id, currentObj.Dimensions);
                }
            }
        }

        public void SetFilter(System.Collections.ArrayList lstfilter)
        {
            if (SkyChart.FilterList != lstfilter) SkyChart.FilterList.Clear();
            SkyChart.FilterList = lstfilter;
            //getimage to repaint the chart with the filters applied.
            getImage();
        }

        public System.Collections.ArrayList GetFilter()
        {
            // This is the list the chart draws with, so changes made by the caller appear on the
            // next repaint.
            return SkyChart.FilterList;
        }

        public System.Collections.ArrayList SearchAstro(string like)
        {
            System.Collections.ArrayList lstResults = new System.Collections.ArrayList();
            // Matching is a case-insensitive substring test. An empty string matches every name.
            like = like.ToLower();
            if (SkyChart.planets != null)
            {
                foreach (PStar i in SkyChart.planets)
                {
                    if (i.Name.ToLower().Contains(like)) lstResults.Add(i.Name);
                }
            }
            if (SkyChart.oSolarSys != null)
            {
                foreach (TCometData i in SkyChart.astros)
                {
                    if (i.Name.ToLower().Contains(like))
                    {
                        PStar r = new PStar(i);
                        lstResults.Add(r.Name);
                    }
                }
            }

            return lstResults;
        }

        public PStar GetAstro(string name)
        {
            System.Collections.ArrayList lstResults = new System.Collections.ArrayList();
            if (SkyChart.planets != null)
            {
                foreach (PStar i in SkyChart.planets)
                {
                    // Unlike SearchAstro, matching here is exact and case-sensitive. Planets are
                    // checked before comets and asteroids.
                    if (i.Name == name) return i;
                }
            }
            if (SkyChart.oSolarSys != null)
            foreach (OrbitalElements i in SkyChart.oSolarSys)
            {
                if (i.Name == name)
                {
                    TCometData cdata = new TCometData();
                    cdata.Name = i.Name;
                    cdata.ObjetType = i.ObjetType;
                    // Positions are computed for SkyChart.JDChart. Types other than "C" or "A"
                    // return a PStar with only the name and type set.
                    if (i.ObjetType.ToUpper() == "C") eph.CalcComet(SkyChart.JDChart, i, ref cdata, true);
                    else if (i.ObjetType.ToUpper() == "A") eph.CalcAsteroid(SkyChart.JDChart, i, ref cdata, true);

                    PStar result = new PStar(cdata);
                    return result;
                }
            }
            return null;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.pbMoonPhase = new System.Windows.Forms.PictureBox();
            this.cntxtMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnZoomPlus = new System.Windows.Forms.ToolStripMenuItem();
            this.mnZoomMinus = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnCenter = new System.Windows.Forms.ToolStripMenuItem();
            this.mnGOTO = new System.Windows.Forms.ToolStripMenuItem();
            this.picProjection = new System.Windows.Forms.PictureBox();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnDimensions = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.pbMoonPhase)).BeginInit();
            this.cntxtMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picProjection)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // pbMoonPhase
            // 
            this.pbMoonPhase.BackColor = System.Drawing.Color.Transparent;
            this.pbMoonPhase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbMoonPhase.Location = new System.Drawing.Point(591, 3);
            this.pbMoonPhase.Name = "pbMoonPhase";
            this.pbMoonPhase.Size = new System.Drawing.Size(56, 55);
            this.pbMoonPhase.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbMoonPhase.TabIndex = 22;
            this.pbMoonPhase.TabStop = false;
            // 
            // cntxtMenu
            // 
            this.cntxtMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnZoomPlus,
            this.mnZoomMinus,
            this.toolStripMenuItem1,
            this.mnCenter,
            this.mnGOTO,
            this.toolStripMenuItem2,
            this.mnDimensions});
            this.cntxtMenu.Name = "cntxtMenu";
            this.cntxtMenu.Size = new System.Drawing.Size(181, 148);
            this.cntxtMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cntxtMenu_ItemClicked);
            // 
            // mnZoomPlus
            // 
            this.mnZoomPlus.Name = "mnZoomPlus";
            this.mnZoomPlus.Size = new System.Drawing.Size(180, 22);
            this.mnZoomPlus.Text = "Zoom+";
            // 
            // mnZoomMinus
            // 
            this.mnZoomMinus.Name = "mnZoomMinus";
            this.mnZoomMinus.Size = new System.Drawing.Size(180, 22);
            this.mnZoomMinus.Text = "Zoom-";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(177, 6);
            // 
            // mnCenter
            // 
            this.mnCenter.Name = "mnCenter";
            this.mnCenter.Size = new System.Drawing.Size(180, 22);
            this.mnCenter.Text = "Centrar";
            // 
            // mnGOTO
            // 
            this.mnGOTO.Name = "mnGOTO";
            this.mnGOTO.Size = new System.Drawing.Size(180, 22);
            this.mnGOTO.Text = "GOTO cursor";
            // 
            // picProjection
            // 
            this.picProjection.BackColor = System.Drawing.Color.Black;
            this.picProjection.ContextMenuStrip = this.cntxtMenu;
            this.picProjection.Cursor = System.Windows.Forms.Cursors.Cross;
            this.picProjection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picProjection.Location = new System.Drawing.Point(0, 0);
            this.picProjection.Name = "picProjection";
            this.picProjection.Size = new System.Drawing.Size(650, 540);
            this.picProjection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picProjection.TabIndex = 0;
            this.picProjection.TabStop = false;
            this.picProjection.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picProjection_MouseDown);
            this.picProjection.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picProjection_MouseMove);
            this.picProjection.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picProjection_MouseUp);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(177, 6);
            // 
            // mnDimensions
            // 
            this.mnDimensions.Name = "mnDimensions";
            this.mnDimensions.Size = new System.Drawing.Size(180, 22);
            this.mnDimensions.Text = "Editar dimensiones";
            // 
            // UCProjection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.Controls.Add(this.pbMoonPhase);
            this.Controls.Add(this.picProjection);
            this.Name = "UCProjection";
            this.Size = new System.Drawing.Size(650, 540);
            this.Load += new System.EventHandler(this.UCProjection_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbMoonPhase)).EndInit();
            this.cntxtMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picProjection)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.PictureBox pbMoonPhase;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.ContextMenuStrip cntxtMenu;
        private System.Windows.Forms.ToolStripMenuItem mnZoomPlus;
        private System.Windows.Forms.ToolStripMenuItem mnZoomMinus;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnCenter;
        private System.Windows.Forms.ToolStripMenuItem mnGOTO;
        private System.Windows.Forms.PictureBox picProjection;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnDimensions;
    }
}
