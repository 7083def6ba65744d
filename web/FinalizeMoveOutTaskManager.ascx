<%@ Control Language="C#" %>
<%@ Register TagPrefix="wx" Namespace="Welririx.UI.Web.Controls" Assembly="Welririx" %>
<wx:GroupArea id="gaFinalizeMoveOutTask" runat="server">
	<wx:Label id="lblFinalizeMoveOutTask" runat="server" Text="Finalizes the move-outs whose final bill is due. This task has no settings." />
</wx:GroupArea>
