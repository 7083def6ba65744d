// Stand-in for the Welririx framework (not to be had): what the batch task manager asks of a task applet.
namespace Welririx.Core.BatchProcessing
{
	public interface ITaskApplet
	{
		string TaskConfig { get; set; }
		string TaskConfigPageName { get; }
		Result InitViewEx(object p_Key, string p_Id, string p_sConfig);
	}
}
