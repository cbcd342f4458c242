/*
 * Base for configuration rows, which carries only an integer Id.
 */
using System.Xml.Serialization;


namespace PlanTable
{
	public class ConfigBase
	{
		public int Id;
	}

}
