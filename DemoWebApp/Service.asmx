<%@ WebService Language="C#" CodeBehind="src/Service.asmx.cs" Class="DemoWebApp.WebService1" %>
