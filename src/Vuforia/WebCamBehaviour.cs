/*
 * Concrete webcam component with only an empty public constructor.
 */
namespace Vuforia
{
    public class WebCamBehaviour : WebCamAbstractBehaviour
    {
        public WebCamBehaviour()
        {
            
        }
    }
}
