using System;
using System.Web;

namespace DemoWebApp
{
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            // StaticDatasource's word list exists only once an instance is made.
            new StaticDatasource();
        }
    }
}
