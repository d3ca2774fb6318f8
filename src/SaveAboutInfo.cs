using System;
using System.Reflection;
using System.Windows.Forms;
using ITools;
using ITools.Forms;

namespace FSRInstaller
{
	static class SaveAboutInfo
	{

		static string AssemblyTitle
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				if (attributes.Length > 0)
				{
					AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
					if (titleAttribute.Title != "")
					{
						return titleAttribute.Title;
					}
				}
				// Falls back to the assembly's file name when there is no title attribute or the
				// title is empty.
				return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
			}
		}

		static string AppTitle
		{
			get
			{
				string[] s = AssemblyTitle.Split('.');
				// A title "Foo.Bar" gives "Bar"; a title with no dot gives the whole title.
				return s.Length > 1 && s[1] != null ? s[1] : AssemblyTitle;
			}
		}
		static string AppProduct
		{
			get
			{
				string[] s = AssemblyTitle.Split('.');
				// A title "Foo.Bar" gives product "Foo".
				return s[0] != null ? s[0] : AssemblyTitle;
			}
		}

		static string Build
		{
			get
			{
				string[] s = Assembly.GetExecutingAssembly().GetName().Version.ToString().Split('.');
				if (s[2] != null)
					return s[2];
				else
					return "0";
			}
		}

		static string DisplayVersion
		{
			get
			{
				return Application.ProductVersion;
			}
		}
		static string AssemblyDescription
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyDescriptionAttribute)attributes[0]).Description;
			}
		}

		static string AssemblyProduct
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyProductAttribute)attributes[0]).Product;
			}
		}

		static string AssemblyCopyright
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
			}
		}

		static string AssemblyCompany
		{
			get
			{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				if (attributes.Length == 0)
				{
					return "";
				}
				return ((AssemblyCompanyAttribute)attributes[0]).Company;
			}
		}

		internal static void SaveIfNeeded()
		{
			// "(none)" is the default when no product has been stored yet.
			string inst_prod = XConfig.GetValue(AboutConfigStrings.configname, AboutConfigStrings.Product, "(none)").ToString();
			if (inst_prod != AppProduct)
			{
				// An empty store is claimed for this product; a different stored product ends the
				// process before any other key is written.
				if (inst_prod == "(none)")
					Save(AboutConfigStrings.Product, AppProduct);
				else
					System.Environment.Exit(1);
			}
			Save(AboutConfigStrings.ProductTitle, AppTitle);
			Save(AboutConfigStrings.ProductVersion, DisplayVersion);
			Save(AboutConfigStrings.VersionBuild, Build);
			Save(AboutConfigStrings.Company, AssemblyCompany);
			Save(AboutConfigStrings.ReleaseYear, AssemblyCopyright);
		}

		static void Save(string n, string v)
		{
			// Compares the stored value's text so that unchanged keys are not written again.
			if (XConfig.GetValue(AboutConfigStrings.configname, n, "").ToString() != v)
				XConfig.SetValue(AboutConfigStrings.configname, n, v);			
		}
	}
}
