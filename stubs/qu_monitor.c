/* Stand-in for qu_monitor, the maker's helper process that PROCESS.start_bot starts and
   PROCESS.stop_bot ends (not in this repository). It only stays alive until it is killed.
   run.sh builds it into stubs/bin, so that its process has the name the program looks for. */
#include <unistd.h>

int main(void)
{
	for (;;)
		pause();
}
