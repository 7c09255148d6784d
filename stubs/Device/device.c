/* Stand-in for the device's native functions that NPUtility imports from "__Internal":
   the screen scale comes from the SCREEN_SCALE environment variable, 1 when unset. */
#include <stdlib.h>

float npScreenScale(void)
{
	const char *scale = getenv("SCREEN_SCALE");
	return (scale && *scale) ? (float)atof(scale) : 1.0f;
}
