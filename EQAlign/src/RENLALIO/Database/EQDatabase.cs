/*
 * Wraps one SQLite file behind a class whose public methods each open a fresh connection, run one
 * or a few parameterised commands, copy the rows into ref arguments, lists or domain objects, and
 * close the connection again before returning. Sky positions from the objects and constellations
 * tables are stored for J2000 and are precessed to the current Julian day through the shared
 * CoordsTime instance. Orbital elements from SOLARSYS are turned into ephemerides by the
 * Ephemerids class using the Observatory location. Most methods report through an eStatusDB code,
 * while the list-returning ones set the public Error and ErrorMessage fields instead. The
 * magnitude-filtered Solar System query runs on a thread-pool thread against a second instance and
 * fills a list the caller supplied.
 */
using System;
using System.Collections;
using System.Data;
using Microsoft.Win32;
using RENLALIO.Astronomy;
using Newtonsoft.Json;
using RENLALIO.Astronomy.Ephemerids;
using RENLALIO.Projection;
using System.Data.SQLite;

namespace RENLALIO.Database
{
	public class eqDatabase
	{
		// This is the main driver for handling SQLite data base.

		// Connection string is like this:
		// PooLing=true
		// Data Source=" + dirstring + "eq.s3db;Version=3;FailIfMissing=True;Datetimeformat=CurrentCulture;"
		private string connectionstring;

		// Fields
		private const double jd2000 = 2451545.0;
		/// <summary>
		/// Supplies the current Julian day and the precession routine; every sky position read here
		/// is precessed from J2000 (Julian day 2451545.0, the jd2000 constant above) to
		/// coord.JulianDay().
		/// </summary>
		private CoordsTime coord;
		/// <summary>
		/// Copied into each Ephemerids instance before comets or asteroids are computed; it stays
		/// null until a caller sets Observatory.
		/// </summary>
		private ObservatoryLocation obs;
		public ObservatoryLocation Observatory
		{
			get { return this.obs; }
			set { this.obs = value; }
		}
		/// <summary>
		/// The live connection, or null between calls; DBOpen creates it and DBClose disposes it
		/// and sets it back to null.
		/// </summary>
		private System.Data.SQLite.SQLiteConnection fc = null;
		/// <summary>
		/// Appended verbatim to the end of the WHERE clause in getObjectInfo and in the name query
		/// of getObjectNameLikeList, so any value must begin with its own connector such as " AND
		/// ..."; the empty string adds nothing.
		/// </summary>
		private string filterString = "";


		/// <summary>
		/// Set by the list-returning methods getFigures, getConstellations and getStars, and by
		/// UpdateDimension, none of which return a status code; each of them resets Error at the
		/// start, so it reflects only the latest such call.
		/// </summary>
		public bool Error = false;
		/// <summary>
		/// Holds the exception message, or a fixed text, after a failure; deleteSite, ExecuteQuery
		/// and genericGetListOfStrings also clear and fill it.
		/// </summary>
		public string ErrorMessage = "";


		// Constructor
		public eqDatabase(string connectString, ref eStatusDB status)
		{
			coord = new CoordsTime();
			this.connectionstring = connectString;

			// Opens once to test the connection string and closes straight away, so a new instance
			// holds no open connection; status is the only result, and on failure DBOpen has
			// already shown a message box.
			if (DBOpen())
			{
				DBClose();
				status = eStatusDB.Success;
			}
			else
			{
				status = eStatusDB.ConectionError;
				Console.WriteLine("SQLite: Error al intentar conectar con el motor de base de datos.");
			}
		}

		/// <summary>
		/// Returns true if database connection is established.
		/// </summary>
		private bool isConnected
		{
			get
			{
				// Any state other than Closed and Broken counts as connected, so a connection that
				// is still Connecting or Executing also returns true.
				if (fc != null)
					return ((fc != null) && (fc.State != ConnectionState.Closed) && (fc.State != ConnectionState.Broken));
				else
					return false;
			}
		}

		/// <summary>
		///  This function try to open SQLite database
		/// </summary>
		/// <returns>True if the connection is open</returns>
		private bool DBOpen()
		{
			// Reuses an open fc when there is one; otherwise it builds a new connection from
			// connectionstring, replacing any closed or broken one still held in fc.
			if (!isConnected)
			{
				try
				{
					fc = new System.Data.SQLite.SQLiteConnection(connectionstring);
					fc.Open();
				}
				catch (Exception oe)
				{
					// A failing open is shown to the user in a Windows Forms message box rather
					// than rethrown, and the method then returns false through isConnected.
					string errorString = oe.Message;
					System.Windows.Forms.MessageBox.Show(errorString);
				}
			}
			return isConnected;
		}

		/// <summary>
		/// Disconnects the driver from the SQLite base.
		/// </summary>
		private void DBClose()
		{
			// Closes, disposes and forgets the connection, then empties every SQLite pool, so the
			// next DBOpen starts a new physical connection. When fc is already null the first
			// statement throws, the empty catch swallows it, and the pools are left as they are.
			try
			{
				fc.Close();
				fc.Dispose();
				fc = null;
				SQLiteConnection.ClearAllPools();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Disconnects the driver from the SQLite base.
		/// </summary>
		/// <returns></returns>
		public eStatusDB Disconnect()
		{
			// Unlike DBClose, this neither disposes the connection nor clears the pools; with no
			// connection held, fc.Close throws and the method returns QueryError.
			try
			{
				fc.Close();
				fc = null;
				return eStatusDB.Success;
			}
			catch
			{
				return eStatusDB.QueryError;
			}
		}

		/// <summary>
		/// Adds a named parameter to a command.
		/// </summary>
		private static void AddParameter(IDbCommand command, string name, object value)
		{
			// A null value becomes DBNull.Value, so passing null stores SQL NULL instead of
			// failing when the command runs.
			IDbDataParameter parameter = command.CreateParameter();
			parameter.ParameterName = name;
			parameter.Value = value ?? DBNull.Value;
			command.Parameters.Add(parameter);
		}

		#region Objects

		/// <summary>
		/// Get Object coordinates 
		/// </summary>
		/// <param name="objectName">String with object's name</param>
		/// <param name="AR">Ref for AR var</param>
		/// <param name="DC">Ref for DC var</param>
		/// <returns>Status code</returns>
		public eStatusDB getObjectCoordinates(string objectName, ref double AR, ref double DC)
		{
			if (!DBOpen())
				return eStatusDB.ConectionError;

			double jOrigin = 2000.0;

			try
			{
				int founded = 0;

				IDbCommand dbd1 = fc.CreateCommand();
				// Matches the lowered search text anywhere inside name or designation, so "m3"
				// also finds "M31" and "M33"; the single @pattern parameter serves both
				// conditions.
				dbd1.CommandText = "SELECT ra,dc from objects where lower(name) like @pattern OR lower(designation) like @pattern";
				AddParameter(dbd1, "@pattern", "%" + objectName.ToLower() + "%");
				IDataReader r = dbd1.ExecuteReader();
				// Each matching row overwrites AR and DC, so with several matches the caller gets
				// the last row read, while founded still counts all of them.
				while (r.Read())
				{
					founded++;
					AR = (double)r.GetDouble(0);
					DC = (double)r.GetDouble(1);
					jOrigin = 2000.0;

					// Builds a Julian day from jOrigin (year 2000) and precesses to
					// coord.JulianDay(); AR and DC are both input and output of Precession, so the
					// catalogue values are replaced by the precessed ones.
					double date = coord.JulianDay(1, 1, (int)jOrigin, 12.0);
					coord.Precession(date, coord.JulianDay(), AR, DC, ref AR, ref DC);
				}

				r.Close();
				dbd1.Dispose();
				DBClose();

				// Zero rows gives ValueNotFound, and AR and DC then keep whatever the caller
				// passed in.
				if (founded == 0) { return eStatusDB.ValueNotFound; }
				return eStatusDB.Success;

			}
			catch
			{
				// Any failure, including a null objectName reaching ToLower inside the try, closes
				// the connection and maps to QueryError.
				DBClose();
				return eStatusDB.QueryError;
			}
		}

		/// <summary>
		/// Get Object iformation
		/// </summary>
		/// <param name="objectSearched"></param>
		/// <param name="commonName"></param>
		/// <param name="AR"></param>
		/// <param name="DC"></param>
		/// <param name="size"></param>
		/// <param name="magnitude"></param>
		/// <param name="catalogs"></param>
		/// <param name="objectType"></param>
		/// <returns></returns>
		public eStatusDB getObjectInfo(string objectSearched, ref string name, ref string commonName, ref double AR, ref double DC, ref string size, ref double magnitude, ref string catalogs, ref string objectType, ref string constellation, bool likeSearch)
		{

			if (!DBOpen())
				return eStatusDB.ConectionError;

			double jOrigin = 2000.0;


			try
			{
				int founded = 0;

				IDbCommand dbd1 = fc.CreateCommand();
				IDataReader r;
				// With likeSearch the text may appear anywhere in name or designation. Otherwise
				// name or designation must equal it after lowering, or nombreObjeto must equal it
				// with every space removed, so "M 31" is compared as "m31" against that column.
				if (likeSearch)
				{
					dbd1.CommandText = "SELECT name, designation, ra, dc, constellation, magnitude, type, dimensions from objects where lower(name) like @pattern OR lower(designation) like @pattern" + filterString;
					AddParameter(dbd1, "@pattern", "%" + objectSearched.ToLower() + "%");
				}
				else
				{
					string scatalog = " OR lower(nombreObjeto)=lower(@compact)";
					dbd1.CommandText = "SELECT name, designation, ra, dc, constellation, magnitude, type, dimensions from objects where lower(name)=@search OR lower(designation)=@search" + scatalog + filterString;
					AddParameter(dbd1, "@search", objectSearched.ToLower());
					AddParameter(dbd1, "@compact", objectSearched.Replace(" ", ""));
				}
				// Writes the SQL text, without the parameter values, to the console.
				Console.WriteLine(dbd1.CommandText);
				r = dbd1.ExecuteReader();
				while (r.Read())
				{
					// Every row overwrites the ref outputs, so the last match wins. A null name or
					// designation becomes "--" and a null constellation "Desconocida", while a
					// null magnitude, type, dimensions, ra or dc leaves the caller's value
					// unchanged.
					founded++;
					if (r["name"] != DBNull.Value) { name = r.GetString(0).TrimEnd(); } else { name = "--"; }
					if (r["designation"] != DBNull.Value) { commonName = r.GetString(1).TrimEnd(); } else { commonName = "--"; }
					if (r["ra"] != DBNull.Value) { AR = (double)r.GetDouble(2); }
					if (r["dc"] != DBNull.Value) { DC = (double)r.GetDouble(3); }
					jOrigin = 2000.0;

					if (r["constellation"] != DBNull.Value) { constellation = r["constellation"].ToString().TrimEnd(); } else { constellation = "Desconocida"; }
					if (r["magnitude"] != DBNull.Value) { magnitude = (double)r.GetDouble(5); }
					if (r["type"] != DBNull.Value) { objectType = r.GetString(6).TrimEnd(); }
					if (r["dimensions"] != DBNull.Value) { size = r.GetString(7).TrimEnd(); }

					// AR and DC are replaced by their precessed values, as in
					// getObjectCoordinates.
					double date = coord.JulianDay(1, 1, (int)jOrigin, 12.0);
					coord.Precession(date, coord.JulianDay(), AR, DC, ref AR, ref DC);
				}

				r.Close();
				dbd1.Dispose();
				DBClose();

				if (founded == 0) { return eStatusDB.ValueNotFound; }
				return eStatusDB.Success;

			}
			catch
			{
				DBClose();
				return eStatusDB.QueryError;
			}
		}

		/// <summary>
		/// Get Object iformation
		/// </summary>
		/// <param name="objectSearched"></param>
		/// <param name="obj"></param>
		/// <returns></returns>
		public eStatusDB getObject(string objectSearched, ref PStar obj)
		{

			if (!DBOpen())
				return eStatusDB.ConectionError;

			double jOrigin = 2000.0;


			try
			{
				int founded = 0;
				double objAR = 0;
				double objDC = 0;

				IDbCommand dbd1 = fc.CreateCommand();
				string sqlstring = "SELECT id,name,designation,ra,dc,constellation,magnitude,type,dimensions";
				sqlstring += " FROM objects";
				// Exact match after trimming and lowering the search text, against name,
				// designation or id; neither LIKE nor filterString is used here.
				sqlstring += " WHERE lower(name)=@search";
				sqlstring += " OR lower(designation)=@search";
				sqlstring += " OR lower(id)=@search";

				dbd1.CommandText = sqlstring;
				AddParameter(dbd1, "@search", objectSearched.Trim().ToLower());
				Console.WriteLine(dbd1.CommandText);
				// obj is replaced by a new PStar before any row is read, so on ValueNotFound or an
				// error after this point the caller gets an empty PStar rather than its own
				// object.
				obj = new PStar();
				IDataReader r = dbd1.ExecuteReader();
				while (r.Read())
				{
					founded++;
					if (r["id"] != DBNull.Value) { obj.Id = r.GetString(0).TrimEnd(); }
					if (r["name"] != DBNull.Value) { obj.Name = r.GetString(1).TrimEnd(); }
					if (r["designation"] != DBNull.Value) { obj.Designation = r.GetString(2).TrimEnd(); }
					if (r["ra"] != DBNull.Value) { obj.RA = (double)r.GetDouble(3); }
					if (r["dc"] != DBNull.Value) { obj.DC = (double)r.GetDouble(4); }
					jOrigin = 2000.0;

					if (r["constellation"] != DBNull.Value) { obj.Constellation = r["constellation"].ToString().TrimEnd(); }
					if (r["magnitude"] != DBNull.Value) { obj.Magnitud = (double)r.GetDouble(6); }
					if (r["type"] != DBNull.Value) { obj.Type = r.GetString(7).TrimEnd(); }
					if (r["dimensions"] != DBNull.Value) { obj.Dimensions = r.GetString(8).TrimEnd(); }

					double date = coord.JulianDay(1, 1, (int)jOrigin, 12.0);
					// Unlike getObjectInfo, the J2000 values stay in RA and DC and the precessed
					// position goes to DateRA and DateDC; passing them by ref requires PStar to
					// expose them as fields, not properties.
					coord.Precession(date, coord.JulianDay(), obj.RA, obj.DC, ref obj.DateRA, ref obj.DateDC);
				}

				r.Close();
				dbd1.Dispose();
				DBClose();

				if (founded == 0) { return eStatusDB.ValueNotFound; }
				return eStatusDB.Success;

			}
			catch
			{
				DBClose();
				return eStatusDB.QueryError;
			}
		}

		/// <summary>
		/// Get the names of an object
		/// </summary>
		/// <param name="objectSearched"></param>
		/// <param name="returnList"></param>
		/// <returns></returns>
		public eStatusDB getObjectNameLikeList(string objectSearched, ref IList returnList)
		{

			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				int founded = 0;

				IDbCommand dbd1 = fc.CreateCommand();
				// Prefix match, so "m1" finds entries starting with "m1" such as "M13" or "M101".
				// Names are added first and designations from a second query follow; both are
				// appended without clearing the caller's list, so an object whose name and
				// designation both match appears twice.
				dbd1.CommandText = "SELECT name FROM objects WHERE lower(name) LIKE @prefix" + filterString;
				AddParameter(dbd1, "@prefix", objectSearched.ToLower() + "%");
				IDataReader r = dbd1.ExecuteReader();
				while (r.Read())
				{
					founded++;
					if (r["name"] != DBNull.Value) returnList.Add(r.GetString(0).TrimEnd());
				}

				r.Close();
				dbd1.Dispose();

				IDbCommand dbd2 = fc.CreateCommand();
				// This designation query does not append filterString.
				dbd2.CommandText = "SELECT designation from objects where lower(designation) like @prefix";
				AddParameter(dbd2, "@prefix", objectSearched.ToLower() + "%");
				IDataReader r2 = dbd2.ExecuteReader();
				while (r2.Read())
				{
					// founded counts rows even when the column is null, so Success can come back
					// with nothing added to the list.
					founded++;
					if (r2["designation"] != DBNull.Value) returnList.Add(r2.GetString(0).TrimEnd());
				}

				r2.Close();
				dbd2.Dispose();
				DBClose();

				if (founded > 0)
				{
					return eStatusDB.Success;
				}
				else
				{
					DBClose();
					if (founded == 0) { return eStatusDB.ValueNotFound; }
					return eStatusDB.Success;
				}
			}
			catch (Exception Exception)
			{
				DBClose();
				return eStatusDB.QueryError;
			}

		}


		#endregion

		#region Constellations
		/// <summary>
		/// Returns the catalog of constellations
		/// </summary>
		/// <returns></returns>
		public IList getFigures()
		{
			// Resets the error state and returns a list on every path, empty when the database
			// cannot be opened; callers check Error to tell an empty result from a failure.
			Error = false;
			ErrorMessage = "";
			IList lfig = new ArrayList();
			if (!DBOpen())
			{
				Error = true;
				ErrorMessage = "Can't open database";
				return lfig;
			}

			try
			{
				double jdn = coord.JulianDay();
				IDbCommand dbcom = fc.CreateCommand();
				string strSql = "SELECT lines FROM constellations";

				dbcom.CommandText = strSql;
				IDataReader r = dbcom.ExecuteReader();
				while (r.Read())
				{
					if (!r.IsDBNull(0))
					{
						// Each lines value is JSON deserialised into JSConstLines;
						// geometry.coordinates is read as an array of polylines, each an array of
						// points whose first value is in degrees and second is the declination.
						string linData = r.GetString(0);
						JSConstLines cLines = (JSConstLines)JsonConvert.DeserializeObject(linData, typeof(JSConstLines));
						for (int i = 0; i < cLines.geometry.coordinates.Length; i++)
						{
							double[] prevpoint = null;
							for (int j = 0; j < cLines.geometry.coordinates[i].Length; j++)
							{
								double[] point = cLines.geometry.coordinates[i][j];
								// Negative longitudes are moved into the 0 to 360 range and then
								// converted to hours; for example -15 becomes 345 degrees and then
								// 345 * 24 / 360 = 23 hours.
								if (point[0] < 0)
									point[0] = point[0] + 360;
								point[0] = point[0] * 24.0 / 360.0;
								double ar = point[0];
								double dc = point[1];
								// Precesses each vertex from J2000 to the Julian day computed once
								// before the loop; the results are written back into the point
								// array, so prevpoint already holds precessed values when the next
								// segment is built.
								coord.Precession(jd2000, jdn, ar, dc, ref ar, ref dc);
								point[0] = ar;
								point[1] = dc;
								// A polyline of n points yields n - 1 segments, each stored as
								// {ra1, dc1, ra2, dc2}; prevpoint is reset for each polyline, so
								// separate polylines are never joined.
								if (prevpoint != null)
								{
									double[] line = new double[] { prevpoint[0], prevpoint[1], point[0], point[1] };
									lfig.Add(line);
								}

								prevpoint = point;
							}
						}
					}
				}

				dbcom.Dispose();
				DBClose();

			}
			catch (Exception oe)
			{
				// On failure the segments already built are still returned, with Error set and the
				// exception message stored.
				DBClose();
				Error = true;
				ErrorMessage = oe.Message;
			}

			return lfig;
		}

		/// <summary>
		/// Returns the list of constellations
		/// </summary>
		/// <returns></returns>
		public IList getConstellations()
		{
			Error = false;
			ErrorMessage = "";
			IList lcon = new ArrayList();
			if (!DBOpen())
			{
				Error = true;
				ErrorMessage = "Can't open database";
				return lcon;
			}

			try
			{
				double jdn = coord.JulianDay();
				IDbCommand dbcom = fc.CreateCommand();
				string strSql = "SELECT id, name, display_ra, display_dc FROM constellations";


				dbcom.CommandText = strSql;
				IDataReader r = dbcom.ExecuteReader();
				while (r.Read())
				{
					// A row needs a non-null id to be read at all.
					if (!r.IsDBNull(0))
					{
						Constellation constel = new Constellation();
						if (!r.IsDBNull(0)) constel.id = r.GetString(0);
						if (!r.IsDBNull(1)) constel.name = r.GetString(1);
						if (!r.IsDBNull(2)) constel.RA = r.GetDouble(2);
						if (!r.IsDBNull(3)) constel.DC = r.GetDouble(3);

						// An id holding the literal text "NULL" is also skipped. display_ra and
						// display_dc are copied as stored, without the precession applied to
						// figure lines.
						if (constel.id != "NULL")
							lcon.Add(constel);
					}
				}

				dbcom.Dispose();
				DBClose();

			}
			catch (Exception oe)
			{
				DBClose();
				Error = true;
				ErrorMessage = oe.Message;
			}

			return lcon;
		}

		#endregion

		#region DSObjects

		/// <summary>
		/// Get a list of all PStar.-
		/// </summary>
		/// <returns></returns>
		public IList getStars(string filter = "")
		{
			// An open failure returns an empty list with Error still false.
			Error = false;
			IList returnList = new ArrayList();

			if (!DBOpen())
			{
				return returnList;
			}

			try
			{

				IDbCommand dbcom = fc.CreateCommand();
				string sqlstring = "SELECT id,name,designation,constellation,ra,dc,magnitude,type,catalogue,bv,dimensions FROM objects";
				// filter is appended as raw SQL after WHERE, so it must be a complete condition
				// such as "magnitude < 6"; an empty string reads the whole table.
				if (filter != "")
					sqlstring += " WHERE " + filter;
				dbcom.CommandText = sqlstring;

				IDataReader r = dbcom.ExecuteReader();
				double jdn = coord.JulianDay();
				while (r.Read())
				{
					PStar o = new PStar();
					// Text fields start as empty strings and bv as 10000, a value that survives
					// when the bv column is null, so callers can tell a missing bv from a stored
					// one; a null type becomes "star".
					o.Dimensions = o.Designation = o.Constellation = o.Catalog = o.Type = o.Name = "";
					o.bv = 10000.0F;
					if (!r.IsDBNull(0)) o.Id = r.GetString(0).Trim();
					if (!r.IsDBNull(1)) o.Name = r.GetString(1).Trim();
					if (!r.IsDBNull(2)) o.Designation = r.GetString(2).Trim();
					if (!r.IsDBNull(3)) o.Constellation = r.GetString(3).Trim();


					// ra, dc and magnitude are read without a null check, so a row with any of
					// them null throws; the objects read before it are returned with Error set.
					double ar = r.GetDouble(4);
					double dc = r.GetDouble(5);
					o.RA = ar;
					o.DC = dc;
					// Keeps the J2000 position in RA and DC and writes the precessed one to DateRA
					// and DateDC, using the Julian day taken once before the loop.
					coord.Precession(jd2000, jdn, ar, dc, ref o.DateRA, ref o.DateDC);
					
					o.Magnitud = r.GetDouble(6);
					if (!r.IsDBNull(7)) o.Type = r.GetString(7); else o.Type = "star";
					if (!r.IsDBNull(8)) o.Catalog = r.GetString(8).Trim();
					if (!r.IsDBNull(9)) o.bv = (double)r.GetDouble(9);
					if (!r.IsDBNull(10)) o.Dimensions = r.GetString(10).Trim();

					returnList.Add(o);
				}

				dbcom.Dispose();
				DBClose();

			}
			catch (Exception Exception)
			{
				DBClose();
				Error = true;
				ErrorMessage = Exception.Message;

			}

			return returnList;
		}

		public bool UpdateDimension(string id, string dimensions)
		{
			// Returns true only when at least one row with that id changed; an unknown id, an open
			// failure or an exception all give false, and only the exception sets Error.
			bool retVal = false;
			Error = false;
			if (!DBOpen())
			{
				return false;
			}

			try
			{
				IDbCommand dbcom = fc.CreateCommand();
				string sqlstring = "UPDATE objects SET dimensions=@dimensions WHERE id=@id";
				dbcom.CommandText = sqlstring;
				AddParameter(dbcom, "@dimensions", dimensions);
				AddParameter(dbcom, "@id", id);
				int ret = dbcom.ExecuteNonQuery();
				retVal = ret > 0;
				dbcom.Dispose();
				DBClose();

			}
			catch (Exception Exception)
			{
				DBClose();
				Error = true;
				ErrorMessage = Exception.Message;

			}

			return retVal;
		}
		#endregion

		#region Solar System objects

		/// <summary>
		/// Get a list of Solar System objects.
		/// It searches all object for name like "Name" string
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="eph"></param>
		/// <param name="orbit"></param>
		/// <returns></returns>
		public eStatusDB GetSolarSysObject(string Name, ref TCometData eph, ref OrbitalElements orbit)
		{
			// Defaults to an exact, case-insensitive name match.
			return GetSolarSysObject(Name, ref eph, ref orbit, false);
		}

		/// <summary>
		/// Get a list of Solar System objects.
		/// It searches all object for name like "Name" string
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="eph"></param>
		/// <param name="orbit"></param>
		/// <returns></returns>
		public eStatusDB GetSolarSysObject(string Name, ref TCometData eph, ref OrbitalElements orbit, bool likeSearch)
		{
			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				IDbCommand dbcom = fc.CreateCommand();
				// likeSearch matches the lowered text anywhere in Name; otherwise the lowered Name
				// must equal it.
				if (likeSearch)
				{
					dbcom.CommandText = "SELECT * FROM SOLARSYS WHERE lower(Name) LIKE @name";
					AddParameter(dbcom, "@name", "%" + Name.ToLower() + "%");
				}
				else
				{
					dbcom.CommandText = "SELECT * FROM SOLARSYS WHERE lower(Name) = @name";
					AddParameter(dbcom, "@name", Name.ToLower());
				}

				Console.WriteLine(dbcom.CommandText);
				IDataReader r = dbcom.ExecuteReader();
				// Only the first matching row is used, even when a LIKE search matches several.
				if (r.Read())
				{
					// SELECT * is read by position, so SOLARSYS columns must stay in the order
					// name, type, epoch, equinox, e, i, node, perihelion argument, perihelion
					// distance, semimajor axis, mean anomaly, MH, MG; every reader of this table
					// below relies on that order.
					orbit.Name = r.GetString(0);
					orbit.ObjetType = r.GetString(1);
					orbit.JD = r.GetDouble(2);
					orbit.equinox = r.GetDouble(3);
					orbit.e = r.GetDouble(4);
					orbit.i = r.GetDouble(5);
					orbit.node = r.GetDouble(6);
					orbit.peri = r.GetDouble(7);
					orbit.q = r.GetDouble(8);
					orbit.a = r.GetDouble(9);
					orbit.M = r.GetDouble(10);
					orbit.MH = r.GetDouble(11);
					orbit.MG = r.GetDouble(12);

					// The position is computed for coord.JulianDay(): type "C" goes to CalcComet
					// and "A" to CalcAsteroid, case-insensitively, and any other type leaves eph
					// with only Name and ObjetType set here.
					Astronomy.Ephemerids.Ephemerids e = new Astronomy.Ephemerids.Ephemerids();
					e.Observatory = Observatory;
					eph.Name = orbit.Name;
					eph.ObjetType = orbit.ObjetType;
					if (orbit.ObjetType.ToUpper() == "C")
						e.CalcComet(coord.JulianDay(), orbit, ref eph, true);
					else if (orbit.ObjetType.ToUpper() == "A")
						e.CalcAsteroid(coord.JulianDay(), orbit, ref eph, true);
					r.Close();
					DBClose();
					return eStatusDB.Success;
				}

				r.Close();
				dbcom.Dispose();
				DBClose();
				return eStatusDB.ValueNotFound;
			}
			catch
			{
				DBClose();
				return eStatusDB.QueryError;
			}

		}

		/// <summary>
		/// Get a list of Solar System objects.
		/// It searches all object for name like "Name" string
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="returnList"></param>
		/// <returns></returns>
		public eStatusDB GetSolarSysObject(string Name, ref IList returnList)
		{
			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				IDbCommand dbcom = fc.CreateCommand();
				// Returns Success even when nothing matches, appending rows to returnList without
				// clearing it; no ephemeris is computed for these elements.
				dbcom.CommandText = "SELECT * FROM SOLARSYS WHERE lower(Name) LIKE @name";
				AddParameter(dbcom, "@name", "%" + Name.ToLower() + "%");
				IDataReader r = dbcom.ExecuteReader();
				while (r.Read())
				{

					OrbitalElements orbit = new OrbitalElements();
					orbit.Name = r.GetString(0);
					orbit.ObjetType = r.GetString(1);
					orbit.JD = r.GetDouble(2);
					orbit.equinox = r.GetDouble(3);
					orbit.e = r.GetDouble(4);
					orbit.i = r.GetDouble(5);
					orbit.node = r.GetDouble(6);
					orbit.peri = r.GetDouble(7);
					orbit.q = r.GetDouble(8);
					orbit.a = r.GetDouble(9);
					orbit.M = r.GetDouble(10);
					orbit.MH = r.GetDouble(11);
					orbit.MG = r.GetDouble(12);

					returnList.Add(orbit);
				}

				r.Close();
				dbcom.Dispose();
				DBClose();
				
				return eStatusDB.Success;
			}
			catch (Exception )
			{
				DBClose();
				return eStatusDB.QueryError;
			}

		}

		/// <summary>
		/// Update magnitude field in SOLARSYS table
		/// </summary>
		/// <returns></returns>
		public eStatusDB UpdateSolarSysObjectsMagnitude()
		{
			// Recomputes every row for the current Julian day and stores eph.magnitude in the
			// DUMMY column, which GetSolarSysThread then filters on.
			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				Astronomy.Ephemerids.Ephemerids e = new Astronomy.Ephemerids.Ephemerids();
				e.Observatory = Observatory;

				IDbCommand dbcom = fc.CreateCommand();
				dbcom.CommandText = "SELECT * FROM SOLARSYS";
				Console.WriteLine(dbcom.CommandText);

				int i = 0;
				IDataReader r = dbcom.ExecuteReader();
				while (r.Read())
				{

					OrbitalElements orbit = new OrbitalElements();
					orbit.Name = r.GetString(0);
					orbit.ObjetType = r.GetString(1);
					orbit.JD = r.GetDouble(2);
					orbit.equinox = r.GetDouble(3);
					orbit.e = r.GetDouble(4);
					orbit.i = r.GetDouble(5);
					orbit.node = r.GetDouble(6);
					orbit.peri = r.GetDouble(7);
					orbit.q = r.GetDouble(8);
					orbit.a = r.GetDouble(9);
					orbit.M = r.GetDouble(10);
					orbit.MH = r.GetDouble(11);
					orbit.MG = r.GetDouble(12);

					TCometData eph = new TCometData();
					eph.Name = orbit.Name;
					eph.ObjetType = orbit.ObjetType;
					if (orbit.ObjetType.ToUpper() == "C")
						e.CalcComet(coord.JulianDay(), orbit, ref eph, true);
					else if (orbit.ObjetType.ToUpper() == "A")
						e.CalcAsteroid(coord.JulianDay(), orbit, ref eph, true);

					// The UPDATE runs on the same connection while the SELECT reader is still
					// open, and matches the row by exact Name.
					IDbCommand dbup = fc.CreateCommand();
					dbup.CommandText = "UPDATE SOLARSYS SET DUMMY = @magnitude WHERE Name = @name";
					AddParameter(dbup, "@magnitude", eph.magnitude);
					AddParameter(dbup, "@name", orbit.Name);
					int j = dbup.ExecuteNonQuery();
					dbup.Dispose();
					i++;
				}

				r.Close();
				dbcom.Dispose();
				DBClose();

				return eStatusDB.Success;
			}
			catch
			{
				DBClose();
				return eStatusDB.QueryError;
			}

		}

		/// <summary>
		/// List that GetSolarSysThread fills with TCometData entries; the caller sets it before
		/// calling GetSolarSysObject(double), and the worker instance gets the same reference, so
		/// results arrive in the caller's list from a pool thread.
		/// </summary>
		public IList oSolarSys { get; set; }

		/// <summary>
		/// Get a list of Solar System objects.
		/// It searches all object with magnitude minor than Mag parameter
		/// </summary>
		/// <param name="min_magnitude"></param>
		/// <returns></returns>
		public eStatusDB GetSolarSysObject(double min_magnitude)
		{
			// Returns Success at once, before any row is read; the list fills in later and nothing
			// signals completion. The worker's constructor status is not checked, so a worker that
			// cannot connect simply adds nothing.
			minmagnitude = min_magnitude;
			// The background query runs on its own instance so it has its own connection.
			eStatusDB workerStatus = eStatusDB.Success;
			eqDatabase worker = new eqDatabase(connectionstring, ref workerStatus);
			worker.Observatory = Observatory;
			worker.oSolarSys = oSolarSys;
			worker.minmagnitude = min_magnitude;
			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(worker.GetSolarSysThread));
			return eStatusDB.Success;
		}

		/// <summary>
		/// Magnitude limit used by GetSolarSysThread.
		/// </summary>
		private double minmagnitude = 0;
		/// <summary>
		/// Matches WaitCallback and ignores its argument. It first refreshes DUMMY for every row on
		/// its own connection, then reopens to read rows whose DUMMY is at or below minmagnitude;
		/// smaller magnitudes are brighter, so a limit of 10 keeps an object at 8.5 and drops one
		/// at 12.
		/// </summary>
		private void GetSolarSysThread(Object args)
		{
			try
			{
				Astronomy.Ephemerids.Ephemerids e = new Astronomy.Ephemerids.Ephemerids();
				e.Observatory = Observatory;
				UpdateSolarSysObjectsMagnitude();

				if (!DBOpen())
					return;

				IDbCommand dbcom = fc.CreateCommand();
				dbcom.CommandText = "SELECT * FROM SOLARSYS WHERE DUMMY <= @magnitude";
				AddParameter(dbcom, "@magnitude", minmagnitude);
				Console.WriteLine(dbcom.CommandText);
				IDataReader r = dbcom.ExecuteReader();
				while (r.Read())
				{

					OrbitalElements orbit = new OrbitalElements();
					orbit.Name = r.GetString(0).Trim();
					orbit.ObjetType = r.GetString(1);
					orbit.JD = r.GetDouble(2);
					orbit.equinox = r.GetDouble(3);
					orbit.e = r.GetDouble(4);
					orbit.i = r.GetDouble(5);
					orbit.node = r.GetDouble(6);
					orbit.peri = r.GetDouble(7);
					orbit.q = r.GetDouble(8);
					orbit.a = r.GetDouble(9);
					orbit.M = r.GetDouble(10);
					orbit.MH = r.GetDouble(11);
					orbit.MG = r.GetDouble(12);

					// The ephemeris is computed again for each selected row so that oSolarSys
					// receives full TCometData entries, not just the stored magnitude.
					TCometData eph = new TCometData();
					eph.Name = orbit.Name;
					eph.ObjetType = orbit.ObjetType;
					if (orbit.ObjetType.ToUpper() == "C")
						e.CalcComet(coord.JulianDay(), orbit, ref eph, true);
					else if (orbit.ObjetType.ToUpper() == "A")
						e.CalcAsteroid(coord.JulianDay(), orbit, ref eph, true);

					// When oSolarSys is null this Add throws, the catch closes the connection, and
					// nothing is added.
					oSolarSys.Add(eph);
				}

				r.Close();
				DBClose();
			}
			catch
			{
				// Exceptions cannot reach any caller on the pool thread, so they are swallowed
				// here after closing the connection.
				DBClose();
			}

		}



		/// <summary>
		/// Update a Solar System object.
		/// If this object ins't in DB, it creates a new one
		/// </summary>
		/// <param name="orbit"></param>
		/// <returns></returns>
		public eStatusDB UpdateSolarSysObject(OrbitalElements orbit)
		{
			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				// Apostrophes become backticks for both the lookup and the stored name, so "A'B"
				// is found and saved as "A`B", and later searches must use the backtick form.
				string soname = orbit.Name.Replace("'", "`");
				string sqlquery = "SELECT * FROM SOLARSYS WHERE lower(Name) = @lname";
				IDbCommand dbcom = fc.CreateCommand();
				dbcom.CommandText = sqlquery;
				AddParameter(dbcom, "@lname", soname.ToLower());
				IDataReader r = dbcom.ExecuteReader();
				// An existing row, matched case-insensitively, is updated in place and keeps its
				// stored Name spelling; otherwise a new row is inserted with soname. The reader is
				// disposed before the second command runs.
				bool exists = r.Read();
				if (exists)
				{
					sqlquery = "UPDATE SOLARSYS";
					sqlquery = sqlquery + " SET OBJECTTYPE = @type";
					sqlquery = sqlquery + ", EPOCH = @epoch";
					sqlquery = sqlquery + ", EQUINOX = @equinox";
					sqlquery = sqlquery + ", EXENTRICITY = @e";
					sqlquery = sqlquery + ", INCLINATION = @i";
					sqlquery = sqlquery + ", NODE = @node";
					sqlquery = sqlquery + ", PERIHELIONARGUMENT = @peri";
					sqlquery = sqlquery + ", PERIHELIONDISTANCE = @q";
					sqlquery = sqlquery + ", SEMIMAJORAXIS = @a";
					sqlquery = sqlquery + ", MEANANOMALY = @m";
					sqlquery = sqlquery + ", MH = @mh";
					sqlquery = sqlquery + ", MG = @mg";
					sqlquery = sqlquery + " WHERE lower(Name) = @lname";
				}
				else
				{
					sqlquery = "INSERT INTO SOLARSYS (NAME, OBJECTTYPE, EPOCH, EQUINOX, EXENTRICITY, INCLINATION, NODE, PERIHELIONARGUMENT, PERIHELIONDISTANCE, SEMIMAJORAXIS, MEANANOMALY, MH, MG) VALUES (";
					sqlquery = sqlquery + "@name";
					sqlquery = sqlquery + ", @type";
					sqlquery = sqlquery + ", @epoch";
					sqlquery = sqlquery + ", @equinox";
					sqlquery = sqlquery + ", @e";
					sqlquery = sqlquery + ", @i";
					sqlquery = sqlquery + ", @node";
					sqlquery = sqlquery + ", @peri";
					sqlquery = sqlquery + ", @q";
					sqlquery = sqlquery + ", @a";
					sqlquery = sqlquery + ", @m";
					sqlquery = sqlquery + ", @mh";
					sqlquery = sqlquery + ", @mg)";
				}

				r.Dispose();
				dbcom.Dispose();

				dbcom = fc.CreateCommand();
				dbcom.CommandText = sqlquery;
				// Only one of @lname and @name is bound, since each SQL text names just one of
				// them; the element parameters are shared by both forms.
				if (exists)
					AddParameter(dbcom, "@lname", soname.ToLower());
				else
					AddParameter(dbcom, "@name", soname);
				AddParameter(dbcom, "@type", orbit.ObjetType);
				AddParameter(dbcom, "@epoch", orbit.JD);
				AddParameter(dbcom, "@equinox", orbit.equinox);
				AddParameter(dbcom, "@e", orbit.e);
				AddParameter(dbcom, "@i", orbit.i);
				AddParameter(dbcom, "@node", orbit.node);
				AddParameter(dbcom, "@peri", orbit.peri);
				AddParameter(dbcom, "@q", orbit.q);
				AddParameter(dbcom, "@a", orbit.a);
				AddParameter(dbcom, "@m", orbit.M);
				AddParameter(dbcom, "@mh", orbit.MH);
				AddParameter(dbcom, "@mg", orbit.MG);
				int ret = dbcom.ExecuteNonQuery();
				dbcom.Dispose();
				DBClose();
				// Zero affected rows is reported as QueryError.
				if (ret == 0) { return eStatusDB.QueryError; }
				return eStatusDB.Success;
			}
			catch
			{
				DBClose();
				return eStatusDB.QueryError;
			}

		}

		/// <summary>
		/// Remove a Solar System object from DataBase.
		/// </summary>
		/// <param name="Name"></param>
		/// <returns></returns>
		public eStatusDB DeleteSolarSysObject(string Name)
		{
			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				IDbCommand dbcom = fc.CreateCommand();
				// Compares NAME directly, without the lower() the lookups use; no matching row
				// gives QueryError rather than ValueNotFound.
				dbcom.CommandText = "DELETE FROM SOLARSYS WHERE NAME = @name";
				AddParameter(dbcom, "@name", Name);
				Console.WriteLine(dbcom.CommandText);
				int ret = dbcom.ExecuteNonQuery();
				dbcom.Dispose();
				DBClose();
				if (ret == 0) { return eStatusDB.QueryError; }
				return eStatusDB.Success;
			}
			catch
			{
				DBClose();
				return eStatusDB.QueryError;
			}
		}

		#endregion
		#region Telescope

		/// <summary>
		///  This function adds a new telescope
		/// </summary>
		/// <returns>Error code</returns>
		public eStatusDB addScope(string scopeName, int scopeDiameter, int scopeFocalLenght, string description)
		{
			if (!DBOpen())
				return eStatusDB.ConectionError;
			// Positional INSERT, so the telescopes columns must be id, description, diameter and
			// focal in that order. There is no try here, so a failing insert throws to the caller
			// instead of returning a status.
			string sql = "INSERT INTO telescopes VALUES (@id, @description, @diameter, @focal);";
			IDbCommand dbcom = fc.CreateCommand();
			dbcom.CommandText = sql;
			AddParameter(dbcom, "@id", scopeName);
			AddParameter(dbcom, "@description", description);
			AddParameter(dbcom, "@diameter", scopeDiameter);
			AddParameter(dbcom, "@focal", scopeFocalLenght);
			int ret = dbcom.ExecuteNonQuery();
			dbcom.Dispose();
			DBClose();
			if (ret == 0)
			{
				return eStatusDB.QueryError;
			}
			return eStatusDB.Success;

		}

		// This function deletes a telescope
		// Error code
		public eStatusDB deleteScope(string scopeName)
		{

			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				IDbCommand dbcom = fc.CreateCommand();
				// No matching id gives QueryError.
				dbcom.CommandText = "DELETE FROM telescopes WHERE id =@id;";
				AddParameter(dbcom, "@id", scopeName);
				Console.WriteLine(dbcom.CommandText);
				int ret = dbcom.ExecuteNonQuery();
				dbcom.Dispose();
				DBClose();
				if (ret == 0)
				{
					return eStatusDB.QueryError;
				}
				return eStatusDB.Success;

			}
			catch
			{
				DBClose();
				return eStatusDB.QueryError;
			}
		}

		/// <summary>
		///  This function recovers scope diameter info
		/// </summary>
		/// <param name="scopeName">Scope name.</param>
		/// <param name="scopeDiameter">Scope diameter in mm.</param>
		/// <param name="scopeFocalLenght">Scope focal length in mm</param>
		/// <param name="description">Scope description</param>
		/// <returns>Error code</returns>
		public eStatusDB getScope(string scopeName, ref int scopeDiameter, ref int scopeFocalLenght, ref string description)
		{
			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				int founded = 0;
				// Diameter and focal length are zeroed first, and a row with either null or zero
				// gives ValueNotFound even though it exists; both are read with GetInt16, and a
				// null description leaves the caller's text unchanged.
				scopeDiameter = scopeFocalLenght = 0;
				IDbCommand dbcom = fc.CreateCommand();
				dbcom.CommandText = "SELECT description, diameter, focal FROM telescopes WHERE id=@id;";
				AddParameter(dbcom, "@id", scopeName);
				IDataReader r = dbcom.ExecuteReader();
				if (r.Read())
				{
					founded++;
					if (r["description"] != DBNull.Value) description = r.GetString(0);
					if (r["diameter"] != DBNull.Value) scopeDiameter = r.GetInt16(1);
					if (r["focal"] != DBNull.Value) scopeFocalLenght = r.GetInt16(2);
				}

				r.Close();
				dbcom.Dispose();
				DBClose();

				if (founded == 0 || scopeDiameter == 0 || scopeFocalLenght == 0) { return eStatusDB.ValueNotFound; }
				return eStatusDB.Success;

			}
			catch
			{
				DBClose();
				return eStatusDB.QueryError;
			}
		}

		/// <summary>
		/// Get available telescopes.-
		/// </summary>
		/// <param name="returnList"></param>
		/// <returns></returns>
		public eStatusDB getScopeList(ref IList returnList)
		{

			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				int founded = 0;

				IDbCommand dbcom = fc.CreateCommand();
				// Appends ids to the caller's list without clearing it; founded counts rows,
				// including any with a null id.
				dbcom.CommandText = "SELECT id FROM telescopes";
				IDataReader r = dbcom.ExecuteReader();
				while (r.Read())
				{
					founded++;
					if (r["id"] != DBNull.Value) returnList.Add(r.GetString(0).TrimEnd());
				}

				r.Close();
				dbcom.Dispose();
				DBClose();

				if (founded == 0) { return eStatusDB.ValueNotFound; }
				return eStatusDB.Success;

			}
			catch
			{
				DBClose();
				return eStatusDB.QueryError;
			}
		}

		#endregion

		#region Locations

		public eStatusDB addSite(string siteName, double lat, double lon, int alt, int temp, int press, string description)
		{
			// Values bind to @p0 through @p6 in argument order, so the sites columns must be site,
			// latitude, longitude, height, temperature, pressure and description in that order.
			string sqlQuery = "INSERT INTO sites VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6)";

			return ExecuteQuery(sqlQuery, siteName, lat, lon, alt, temp, press, description);


		}

		/// <summary>
		/// Update a location in DataBase
		/// It try to search site if it is included in database before doing an update so it isn't neccesary
		/// to search it first.
		/// </summary>
		/// <param name="siteName"></param>
		/// <param name="lat"></param>
		/// <param name="lon"></param>
		/// <param name="alt"></param>
		/// <param name="temp"></param>
		/// <param name="press"></param>
		/// <param name="description"></param>
		/// <returns></returns>
		public eStatusDB updateSite(string siteName, double lat, double lon, int alt, int temp, int press, string description)
		{

			// It's best to bring the location first,
			// so the update is only run when something changed
			double alat = 0, alog = 0;
			int aalt = 0, atemp = 0, apress = 0;
			string adesc = "";
			// getSite's status is ignored: for an unknown site the comparison values stay 0 and
			// "", so the UPDATE usually runs, matches no row and returns QueryError, while an
			// unknown site given all zeros and an empty description returns Success with nothing
			// written. Doubles are compared exactly, so any change in lat or lon triggers the
			// update.
			getSite(siteName, ref alat, ref alog, ref aalt, ref atemp, ref apress, ref adesc);

			if (lat != alat || lon != alog || alt != aalt || temp != atemp || press != apress || description != adesc)
			{
				string sqlQuery = "UPDATE sites SET latitude=@p0,longitude=@p1,height=@p2,temperature=@p3,pressure=@p4,description=@p5 WHERE site=@p6";
				// siteName is passed last because the WHERE clause uses @p6.
				return ExecuteQuery(sqlQuery, lat, lon, alt, temp, press, description, siteName);
			}
			else
				return eStatusDB.Success;
		}

		public eStatusDB deleteSite(string siteName)
		{

			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				// ErrorMessage is cleared only after the open succeeds; no matching row gives
				// QueryError with an empty message, while an exception also stores its text.
				ErrorMessage = "";
				IDbCommand dbcom = fc.CreateCommand();
				dbcom.CommandText = "DELETE FROM sites WHERE site=@site";
				AddParameter(dbcom, "@site", siteName);

				Console.WriteLine(dbcom.CommandText);
				int ret = dbcom.ExecuteNonQuery();
				dbcom.Dispose();
				DBClose();
				if (ret == 0)
				{
					return eStatusDB.QueryError;
				}
				return eStatusDB.Success;

			}
			catch (Exception oe)
			{
				DBClose();
				ErrorMessage = oe.Message;
				return eStatusDB.QueryError;
			}
		}

		/// <summary>
		/// Returns site info from 'sites' table.
		/// </summary>
		/// <param name="siteName"></param>
		/// <param name="lat"></param>
		/// <param name="lon"></param>
		/// <param name="alt"></param>
		/// <param name="temp"></param>
		/// <param name="press"></param>
		/// <param name="description"></param>
		/// <returns></returns>
		public eStatusDB getSite(string siteName, ref double lat, ref double lon, ref int alt, ref int temp, ref int press, ref string description)
		{

			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				int founded = 0;
				IDbCommand dbcom = fc.CreateCommand();
				// The site column is selected but not read; each row overwrites the outputs, and a
				// null column leaves the caller's value unchanged.
				dbcom.CommandText = "SELECT site, latitude, longitude, height, temperature, pressure, description FROM sites WHERE site=@site";
				AddParameter(dbcom, "@site", siteName);
				Console.WriteLine(dbcom.CommandText);
				IDataReader r = dbcom.ExecuteReader();
				while (r.Read())
				{
					founded++;
					if (r["latitude"] != DBNull.Value) { lat = (double)r.GetDouble(1); }
					if (r["longitude"] != DBNull.Value) { lon = (double)r.GetDouble(2); }
					if (r["height"] != DBNull.Value) { alt = (int)r.GetInt32(3); }
					if (r["temperature"] != DBNull.Value) { temp = r.GetInt32(4); }
					if (r["pressure"] != DBNull.Value) { press = r.GetInt32(5); }
					if (r["description"] != DBNull.Value) { description = (string)r.GetString(6); }
				}

				r.Close();
				dbcom.Dispose();
				DBClose();

				if (founded == 0) { return eStatusDB.ValueNotFound; }
				return eStatusDB.Success;

			}
			catch
			{
				DBClose();
				return eStatusDB.QueryError;
			}
		}

		/// <summary>
		/// Get the available sites
		/// </summary>
		/// <param name="returnList"></param>
		/// <returns></returns>
		public eStatusDB getSiteList(ref IList returnList)
		{

			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				int founded = 0;


				IDbCommand dbcom = fc.CreateCommand();
				// Appends to the caller's list without clearing it.
				dbcom.CommandText = "SELECT site from sites";
				Console.WriteLine(dbcom.CommandText);
				IDataReader r2 = dbcom.ExecuteReader();
				while (r2.Read())
				{
					founded++;
					if (r2["site"] != DBNull.Value) returnList.Add(r2.GetString(0).TrimEnd());
				}

				r2.Close();
				dbcom.Dispose();
				DBClose();


				if (founded == 0) { return eStatusDB.ValueNotFound; }
				return eStatusDB.Success;

			}
			catch (Exception oe)
			{
				DBClose();
				return eStatusDB.QueryError;
			}
		}

		#endregion

		#region Registry values in DB

		/// <summary>
		/// Recupera un valor del registro almacenado en la bbdd
		/// por su nombre
		/// </summary>
		/// <param name="keyName"></param>
		/// <returns></returns>
		public eStatusDB getDbRegistryValue(string keyName, ref string keyValue)
		{

			if (!DBOpen())
				return eStatusDB.ConectionError;

			try
			{
				int founded = 0;

				IDbCommand dbcom = fc.CreateCommand();
				// Reads one value from the key/value settings table; only the first row for the id
				// is used and its content is trimmed, and a null content still counts as found,
				// leaving keyValue unchanged.
				dbcom.CommandText = "SELECT content FROM settings WHERE id = @id";
				AddParameter(dbcom, "@id", keyName);
				Console.WriteLine(dbcom.CommandText);
				IDataReader r = dbcom.ExecuteReader();
				if (r.Read())
				{
					founded++;
					if (r["content"] != DBNull.Value) keyValue = r.GetString(0).Trim();
				}

				r.Close();
				dbcom.Dispose();
				DBClose();


				if (founded == 0) { return eStatusDB.ValueNotFound; }
				return eStatusDB.Success;

			}
			catch
			{
				DBClose();
				return eStatusDB.QueryError;
			}
		}

		/// <summary>
		/// Guarda un valor en el registro almacenado en la bbdd
		/// </summary>
		/// <param name="keyName"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		public eStatusDB setDbRegistryValue(string keyName, string keyValue)
		{

			string sqlstring = "";
			string setValue = "";

			// Chooses UPDATE only when the lookup returns Success; ValueNotFound, ConectionError
			// and QueryError all lead to INSERT.
			if (getDbRegistryValue(keyName, ref setValue) == eStatusDB.Success)
				sqlstring = "UPDATE settings SET content = @content WHERE id=@id";
			else sqlstring = "INSERT INTO settings VALUES (@id, @content)";

			try
			{
				// getDbRegistryValue has already closed its connection, so this DBClose finds fc
				// null and its error is swallowed; DBOpen then starts a new connection for the
				// write.
				DBClose();
				if (!DBOpen())
					return eStatusDB.ConectionError;

				IDbCommand dbcom = fc.CreateCommand();
				dbcom.CommandText = sqlstring;
				AddParameter(dbcom, "@id", keyName);
				AddParameter(dbcom, "@content", keyValue);
				int ret = dbcom.ExecuteNonQuery();
				dbcom.Dispose();
				DBClose();
				if (ret == 0) { return eStatusDB.QueryError; }
				return eStatusDB.Success;
			}
			catch
			{
				// Any exception here, including a failing query, is reported as ConectionError
				// rather than QueryError.
				DBClose();
				return eStatusDB.ConectionError;
			}
		}

		#endregion
		#region "Generic methods"

		/// <summary>
		/// columnName is only checked for null, while the value added is always column 0, so the
		/// query must select that column first; rows are appended to the caller's list.
		/// </summary>
		private eStatusDB genericGetListOfStrings(string query, string columnName, ref IList returnList)
		{

			if (!DBOpen())
				return eStatusDB.ConectionError;

			ErrorMessage = "";
			try
			{
				int founded = 0;
				IDbCommand dbcom = fc.CreateCommand();
				dbcom.CommandText = query;
				Console.WriteLine(dbcom.CommandText);
				IDataReader r = dbcom.ExecuteReader();
				while (r.Read())
				{
					founded++;
					if (r[columnName] != DBNull.Value) returnList.Add(r.GetString(0).TrimEnd());
				}

				r.Close();
				dbcom.Dispose();
				DBClose();

				if (founded == 0) { return eStatusDB.ValueNotFound; }
				return eStatusDB.Success;

			}
			catch (Exception oe)
			{
				DBClose();
				Console.WriteLine("SQLiteDriver (genericGetListOfStrings): Error al intentar lanzar la consulta. \n Motivo: " + oe.Message);
				ErrorMessage = oe.Message;
				return eStatusDB.QueryError;

			}

		}

		private eStatusDB ExecuteQuery(string query, params object[] args)
		{

			if (!DBOpen())
				return eStatusDB.ConectionError;

			ErrorMessage = "";

			try
			{
				IDbCommand dbcom = fc.CreateCommand();
				dbcom.CommandText = query;
				if (args != null)
					for (int i = 0; i < args.Length; i++)
						AddParameter(dbcom, "@p" + i, args[i]);
				int ret = dbcom.ExecuteNonQuery();
				dbcom.Dispose();
				DBClose();
				if (ret == 0) { return eStatusDB.QueryError; }
				return eStatusDB.Success;
			}
			catch (Exception oe)
			{
				DBClose();
				Console.WriteLine("SQLite (genericInsert): Error al intentar lanzar la consulta. \n Motivo: " + oe.Message);
				ErrorMessage = oe.Message;
				return eStatusDB.QueryError;

			}

		}
		#endregion

	}



}
