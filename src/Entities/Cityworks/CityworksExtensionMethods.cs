/*
 * Writes a URL into one of a work order's ten Text fields, choosing the field by its name as a
 * string. Two overloads do the same for CWWorkOrder and CWUpdateWorkOrder, so either object can be
 * filled before it is sent. A field name outside "Text1" to "Text10" changes nothing and raises no
 * error.
 */
namespace TalraRio.Entities.Cityworks
{
    public static class CityworksExtensionMethods
    {
        /// <summary>
        /// customField must match a case label exactly, case included. For example, "Text3" sets
        /// Text3, while "text3", null or "Text11" match no case and leave the order unchanged.
        /// </summary>
        public static void AddViewITURL(this CWWorkOrder workOrder, string customField, string url)
        {
            // A C# switch on a string compares whole values, so "Text1" never catches "Text10";
            // each has its own case.
            switch (customField)
            {
                case "Text1":
                    {
                        workOrder.Text1 = url;
                        break;
                    }
                case "Text2":
                    {
                        workOrder.Text2 = url;
                        break;
                    }
                case "Text3":
                    {
                        workOrder.Text3 = url;
                        break;
                    }
                case "Text4":
                    {
                        workOrder.Text4 = url;
                        break;
                    }
                case "Text5":
                    {
                        workOrder.Text5 = url;
                        break;
                    }
                case "Text6":
                    {
                        workOrder.Text6 = url;
                        break;
                    }
                case "Text7":
                    {
                        workOrder.Text7 = url;
                        break;
                    }
                case "Text8":
                    {
                        workOrder.Text8 = url;
                        break;
                    }
                case "Text9":
                    {
                        workOrder.Text9 = url;
                        break;
                    }
                // Last valid slot. No default branch follows, so unknown names are silently
                // ignored.
                case "Text10":
                    {
                        workOrder.Text10 = url;
                        break;
                    }
            }
        }

        /// <summary>
        /// Same mapping as the CWWorkOrder overload, applied to the update object. Keep both
        /// switches in step if the set of fields changes.
        /// </summary>
        public static void AddViewITURL(this CWUpdateWorkOrder workOrder, string customField, string url)
        {
            // A null customField is allowed in a string switch and simply falls through every
            // case.
            switch (customField)
            {
                case "Text1":
                    {
                        workOrder.Text1 = url;
                        break;
                    }
                case "Text2":
                    {
                        workOrder.Text2 = url;
                        break;
                    }
                case "Text3":
                    {
                        workOrder.Text3 = url;
                        break;
                    }
                case "Text4":
                    {
                        workOrder.Text4 = url;
                        break;
                    }
                case "Text5":
                    {
                        workOrder.Text5 = url;
                        break;
                    }
                case "Text6":
                    {
                        workOrder.Text6 = url;
                        break;
                    }
                case "Text7":
                    {
                        workOrder.Text7 = url;
                        break;
                    }
                case "Text8":
                    {
                        workOrder.Text8 = url;
                        break;
                    }
                case "Text9":
                    {
                        workOrder.Text9 = url;
                        break;
                    }
                case "Text10":
                    {
                        workOrder.Text10 = url;
                        break;
                    }
            }
        }
    }
}
