/* Stand-in for libjavabridge, the Android plug-in of the Unity build that opened the OpenFeint
   dashboard and posted scores to its OpenFeint leaderboard. Here each call prints what it was
   asked, and nothing is sent anywhere. */
#include <stdio.h>

void launchOpenFeint(void)
{
	printf("javabridge: launchOpenFeint\n");
	fflush(stdout);
}

void submitScore(int score, const char *scoreText, const char *leaderboard)
{
	printf("javabridge: submitScore %d \"%s\" to %s\n", score, scoreText, leaderboard);
	fflush(stdout);
}
