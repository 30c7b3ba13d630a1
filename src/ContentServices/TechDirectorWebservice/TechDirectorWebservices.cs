/*
 * Exposes a SOAP web service that hands out blocks of content item ids and returns per-event
 * lookup tables. Each web method builds its SqlParameter array, runs one stored procedure through
 * SqlHelper with a connection string read from app settings, and traces entry, result and exit.
 * Failures do not reach the caller as SOAP faults: every method catches any exception, traces it
 * and returns null. The class keeps no state between calls.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Data.SqlClient;
using Microsoft.ApplicationBlocks.Data;
using System.Configuration;
using GoldPocket.Util.Tracing;

namespace TechDirectorWebService
{
	[WebService(Namespace="http://api.contentsvc.example/TechDirectorWebservice")]
	public class TechDirectorWebservice : System.Web.Services.WebService
	{
		public TechDirectorWebservice()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}
		#region stored Procedure names
		/// <summary>
		/// The id procedure runs against the "LastContentItemdb" setting, while the three per-event
		/// procedures all use the "CustomTypedb" setting.
		/// </summary>
		public const string SP_GET_IDS="dbo.LastContentItemUpdate";
		public const string SP_CONTENT_ITEM_MEDIUM_ID = "ContentItemIdMediumIdByEventId";
		public const string SP_CUSTOM_TYPE_LEGACY_MAPPING = "CustomTypeBaseContentTypeSelectByEventId";
		public const string SP_CUSTOM_TYPE_ID_ELEMENT_ID = "CustomTypeIdElementIdSelect_ByEventId";
		#endregion
		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private IContainer components = null;
				
		private void InitializeComponent()
		{
			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components is never assigned here, so only the base disposal does any work.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		#endregion

		/// <summary>
		/// Returns increment ids counting down from the scalar the procedure returns. For example,
		/// a result of 500 with increment 3 gives [500, 499, 498]. An increment of 0 still calls
		/// the procedure and returns an empty array.
		/// </summary>
		[WebMethod]
		public int[] getIds(int increment) 
		{
            TraceWrapper.TraceMethodEntry("Increment is " + increment.ToString());

			SqlParameter[] pArms={new SqlParameter("@Increment",increment)};
			int startingId;
			
			try
			{
				// A null or DBNull result makes the int cast throw, and a negative increment makes
				// the array allocation throw. Both land in the catch and yield null.
				startingId = (int)SqlHelper.ExecuteScalar(ConfigurationSettings.AppSettings["LastContentItemdb"],CommandType.StoredProcedure,SP_GET_IDS,pArms);
                TraceWrapper.TraceInfo("Got counter = " + startingId.ToString() + " for increment = " + increment.ToString() );
			
				int[] rtnValue = new int[increment];
				
				for(int i=0; i<increment; i++)
				{
					rtnValue[i] = startingId;
					startingId--;
				}
                TraceWrapper.TraceMethodExit();
				return rtnValue;
			}
			
			catch(Exception ex)
			{
                TraceWrapper.TraceError(ex.ToString());
                TraceWrapper.TraceMethodExit();
				return null;
			}
		}

		/// <summary>
		/// Returns the procedure's DataSet unchanged for the given event. Callers must treat null
		/// as a failure rather than an empty result.
		/// </summary>
		[WebMethod]
		public System.Data.DataSet getCustomLegacyMappingDataset(int EventId)
		{
			TraceWrapper.TraceMethodEntry("EventId = " + EventId.ToString());
			string connStr = ConfigurationSettings.AppSettings["CustomTypedb"];
			SqlParameter[] pArms={new SqlParameter("@eventid",EventId)};

			try
			{
				DataSet ds = SqlHelper.ExecuteDataset(connStr, CommandType.StoredProcedure, SP_CUSTOM_TYPE_LEGACY_MAPPING, pArms);
                TraceWrapper.TraceMethodExit();
				return ds;
			}

			catch(Exception ex)
			{
                TraceWrapper.TraceError(ex.ToString());
                TraceWrapper.TraceMethodExit();
				return null;
			}
		}

		/// <summary>
		/// Follows the same pattern as the legacy mapping call, but runs the content item medium
		/// procedure.
		/// </summary>
		[WebMethod]
		public System.Data.DataSet getContentItemMediumXRefs(int EventId)
		{
            TraceWrapper.TraceMethodEntry("EventId = " + EventId.ToString());
			string connStr = ConfigurationSettings.AppSettings["CustomTypedb"];
			SqlParameter[] pArms={new SqlParameter("@eventid",EventId)};

			try
			{
				DataSet ds = SqlHelper.ExecuteDataset(connStr, CommandType.StoredProcedure, SP_CONTENT_ITEM_MEDIUM_ID, pArms);
                TraceWrapper.TraceMethodExit();
				return ds;
			}

			catch(Exception ex)
			{
                TraceWrapper.TraceError(ex.ToString());
                TraceWrapper.TraceMethodExit();
				return null;
			}
		}

		/// <summary>
		/// Follows the same pattern again with the custom type element procedure, so a null return
		/// here also means the call failed.
		/// </summary>
		[WebMethod]
		public System.Data.DataSet getSTCustomTypeElementXRefs(int EventId)
		{
            TraceWrapper.TraceMethodEntry("EventId = " + EventId.ToString());
			string connStr = ConfigurationSettings.AppSettings["CustomTypedb"];
			SqlParameter[] pArms={new SqlParameter("@eventid",EventId)};

			try
			{
				DataSet ds = SqlHelper.ExecuteDataset(connStr, CommandType.StoredProcedure, SP_CUSTOM_TYPE_ID_ELEMENT_ID, pArms);
                TraceWrapper.TraceMethodExit();
				return ds;
			}

			catch(Exception ex)
			{
                TraceWrapper.TraceError(ex.ToString());
                TraceWrapper.TraceMethodExit();
				return null;
			}
		}
	}
}
