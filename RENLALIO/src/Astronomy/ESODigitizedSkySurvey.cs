/*
 * Fetches a DSS1 sky-survey FITS image around a given position from the ESO archive, loads it into
 * a FloatImage and raises ImageReadyEvent when done. GetImage clamps the frame size, stores the
 * coordinates, builds the request URL and a temporary file path, then runs Request inline or on
 * the thread pool. Request downloads and opens the file, shrinking the frame on each failed load,
 * and keeps any exception text in Message. The event is raised through the SynchronizationContext
 * captured in the constructor, so the object should be built on the thread meant to handle it.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Cache;
using System.Globalization;
using RENLALIO.Imaging;

namespace RENLALIO.Astronomy
{
	public class ESODigitizedSkySurvey
	{
		private String filePath;
		private String user_path;
		private double ra, dc;
		private NumberFormatInfo nf;
		private SendOrPostCallback sendDelegate;
		private SynchronizationContext SynchCtx;
		
		private FloatImage image;
		public FloatImage Image {
			get { return image;}
			set { image = value;}
		}
		
		private bool deleteImageFile;
		public bool DeleteImageFile {
			get { return deleteImageFile;}
			set { deleteImageFile = value;}
		}
	
		private string message;
		public string Message {
			get { return message;}
			set { message = value;}
		}
		
		private string url;
		public string Url {
			get { return url;}
			set { url = value;}
		}
		
		public double Width {
			get; set;
		}
		public double Height {
			get; set;
		}
		
		public event EventHandler ImageReadyEvent;
		
		public ESODigitizedSkySurvey()
		{
			// Downloads go to a tmp folder under the user's Personal folder, and both levels are
			// created if absent.
			user_path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\EQAlign\\";
			if (!System.IO.Directory.Exists(user_path))
				System.IO.Directory.CreateDirectory(user_path);
			
			user_path = user_path + "\\tmp\\";
			if (!System.IO.Directory.Exists(user_path))
				System.IO.Directory.CreateDirectory(user_path);
			
			Image = null;
			DeleteImageFile = true;
			Message = "";
			CultureInfo ci = new CultureInfo("en-US", false);
			nf = ci.NumberFormat;
			sendDelegate = new SendOrPostCallback(ImgReadyEvent);
			SynchCtx = SynchronizationContext.Current;
			
		}
		
		public bool GetImage(double RA, double DC, double width, double height, bool threaded=false)
		{
			bool ret = true;
			
			// Sizes above 120 are capped, so a request of 150 by 150 goes out as 120 by 120.
			if (width > 120)
				width = 120;
			
			if (height > 120)
				height = 120;
			
			ra   = RA;
			dc   = DC;
			Width = width;
			Height = height;
			
			url   = getUrl();
			filePath = user_path + System.IO.Path.GetFileNameWithoutExtension(System.IO.Path.GetRandomFileName()) + ".fits";
			message = "";
			
			// When threaded, this returns before the download ends, and the result is read from
			// Image once ImageReadyEvent fires.
			if (threaded) {
				ThreadPool.QueueUserWorkItem(new WaitCallback(Request));
			} else {
				// just call the Request method:
				Request(null);
				ret = true;
			}
			
			return ret;
		}
		
		private void Request(object args)
		{
			try {
				do {
					using (WebClient webClient = new WebClient()) {
						webClient.DownloadFile(url, filePath);
					}
					
					image = null;
					ImageFIT fit = new ImageFIT();
					if (fit.Open(filePath))
						image = fit.image;
					
					if (DeleteImageFile)
						System.IO.File.Delete(filePath);
					
					// Each pass asks for a frame 10 smaller. Starting at 30 it tries 30, then 20,
					// then stops at 10. Width and Height end 10 below the last size requested.
					Width -= 10;
					Height -= 10;
					url   = getUrl();
				} 
				while (image == null && Width > 10 && Height > 10);
			}
			catch (Exception ex) {
				message = ex.Message;
			}
			
			// Send blocks until the event handlers have run on the captured context.
			SynchCtx.Send(sendDelegate, Thread.CurrentThread.ManagedThreadId.ToString());
		}
		
		private void ImgReadyEvent(object args )
		{
			if (ImageReadyEvent != null)
					ImageReadyEvent(this, null);
		}
		
		
		// http://archive.eso.org/dss/dss/image?ra=13.42291667&dec=-47.47527778&equinox=J2000&x=10.65&y=10.65&Sky-Survey=DSS1&mime-type=download-fits
		// http://archive.eso.org/dss/dss/image?ra=%2006.96403188&dec=-69.66028444&equinox=J2000&x=1.1&y=1.1&Sky-Survey=DSS1&mime-type=download-fits
		private String getUrl()
		{
			String u;			

			// The en-US format makes sizes use a dot, with one decimal place.
			u = "http://archive.eso.org/dss/dss/image?ra={0}&dec={1}&equinox=J2000&x={2:0.0}&y={3:0.0}&Sky-Survey=DSS1&mime-type=download-fits";
			u = String.Format(nf, u, strFormat(ra), strFormat(dc), Width, Height);
			
			return u;
		}
		
		/// <summary>
		/// Truncates degrees to signed whole degrees, minutes and seconds, so 13.42291667 gives
		/// "+13 25 22".
		/// </summary>
		private static string strFormat(double val)
		{
			string strVal = "";
			double dV = System.Math.Abs(val);
			int d = (int)dV;
			int m = (int)((dV - d) * 60.0);
			int s = (int)((dV - d - m/60.0) * 3600);
			
			strVal = ((val >= 0) ? "+" : "-")  + d.ToString() + " " + m.ToString() + " " + s.ToString();
			
			return strVal;
		}
		
	}
}
