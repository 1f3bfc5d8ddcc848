using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Configuration;

namespace SDK2.Properties
{
	[CompilerGenerated]
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance;

		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		public Settings()
		{
		}

		static Settings()
		{
			Settings settings = (Settings)ApplicationSettingsBase.Synchronized(new Settings());
			defaultInstance = settings;
		}
	}
}
