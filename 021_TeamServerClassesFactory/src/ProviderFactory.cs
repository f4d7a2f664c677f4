/*
 * Builds database objects from a provider assembly named by the "DbProvider" setting, creating
 * fixed type names by reflection and handing them back through TeamServer interfaces. The assembly
 * name is cached once a non-empty value is read, but the assembly itself is loaded by name on
 * every call.
 */
using System;
using System.Reflection;
using System.Data;
using TeamServer.Interfaces;

namespace TeamServer.Classes.Factory
{
	public class ProviderFactory
	{
		#region Fields
		private static string assemblyName;
		#endregion

		#region Properties
		private static string providerAssemblyName
		{
			get
			{
				// An empty or null setting is not cached, so the setting is read again next time.
				if (String.IsNullOrEmpty(assemblyName))
				{
					assemblyName = TeamServer.Configuration.TSSettings.GetValue("DbProvider");
				}
				return assemblyName;
			}
		}

		private static Assembly providerAssembly
		{
			get
			{
				Assembly assembly = Assembly.Load(providerAssemblyName);
				return assembly;
			}
		}		
		#endregion

		#region Constructors
		public ProviderFactory()
		{
		}
		#endregion

		#region Static Methods
		public static IDbCommand CreateDBCommand(IDbCommand cmd)
		{
			Assembly assembly = providerAssembly;
			// Passes cmd to a one-argument constructor; Assembly.CreateInstance returns null when
			// the type is not found, and the cast then yields null.
			return (IDbCommand)assembly.CreateInstance("DBProvider.DBCommandProvider",
				false, 
				BindingFlags.CreateInstance, 
				null, 
				new object[] { cmd }, 
				null, null);	
		}

		public static ILocalDB CreateLocalDB()
		{
			try
			{
				Assembly assembly = providerAssembly;
				return (ILocalDB)assembly.CreateInstance("DBProvider.TSLocalDB");
			}
			catch (System.IO.FileNotFoundException)
			{
				// A missing provider assembly reaches the caller; other exceptions also propagate,
				// as nothing else is caught.
				throw;
			}
		}

		public static ISQLSelect CreateSQLSelect()
		{
			
			try
			{
				Assembly assembly = providerAssembly;
				return (ISQLSelect)assembly.CreateInstance("DBProvider.SQLSelectProvider");
			}
			catch {}
			
			// Any failure, including a missing assembly or a failed cast, ends up here as null.
			return null;
		}

		public static ISQLSelect CreateSQLSelect(string sqlSelect)
		{
			try
			{
				Assembly assembly = providerAssembly;
				return (ISQLSelect)assembly.CreateInstance("DBProvider.SQLSelectProvider",
					false,
					BindingFlags.CreateInstance,
					null,
					new object[] { sqlSelect },
					null, null);
			}
			catch {}
			
			// Same as the parameterless overload, but the SELECT text goes to the provider's
			// constructor.
			return null;
		}	
		#endregion
	}
}
