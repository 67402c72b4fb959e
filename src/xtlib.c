/* xtlib: finds the note in 11025 samples at 22050 Hz by autocorrelation. */
#include <stdbool.h>
#include <stdlib.h>
#include <math.h>

bool processSamples(short *s, const char **note, float *freq, int *deviation, int *amplitude)
{
    static const char *names[] = {"C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B"};
    double r[552];
    int peak = 0, lag, i;
    for (i = 0; i < 11025; i++)
        if (abs(s[i]) > peak) peak = abs(s[i]);
    *amplitude = peak;
    if (peak < 300) return false;
    for (lag = 0; lag < 552; lag++) {
        for (r[lag] = 0, i = 0; i < 11025 - lag; i++) r[lag] += (double)s[i] * s[i + lag];
        r[lag] /= 11025 - lag;
    }
    for (lag = 22; lag <= 550; lag++)
        if (r[lag] >= 0.9 * r[0] && r[lag] > r[lag - 1] && r[lag] >= r[lag + 1]) {
            double period = lag + (r[lag - 1] - r[lag + 1]) / (r[lag - 1] - 2 * r[lag] + r[lag + 1]) / 2;
            double cents = 1200 * log2(22050 / period / 440);
            int n = lround(cents / 100);
            *freq = 22050 / period;
            *deviation = lround(cents - 100 * n);
            *note = names[(n % 12 + 21) % 12];
            return true;
        }
    return false;
}
