/*
 * Holds a rendering surface as an untyped object, so it can be handed to
 * EnAPI_Graph_SetSurfaceOrParentWnd.
 */
namespace BaseEngineCP
{
    public class MySurfaceWrapper
    {
        public object SurfaceValue;

        public MySurfaceWrapper(object o, bool fake)
        {
            SurfaceValue = o;
        }

        public void OnDestroy()
        {

        }
    }
}
