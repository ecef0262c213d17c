<%@ Application Language="C#" Inherits="DemoWebApp.Global" %>
