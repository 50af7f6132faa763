<%@ Assembly Name="Evsarex.Sharepoint.Publishing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=76ac3abf0faf5e48" %>
<%@ Control Language="C#" Inherits="Evsarex.Sharepoint.Publishing.Controls.EditFieldControl" %>
