/* libsimple.so: its own answer, so that a caller can tell which library answered. */
int SampleFunction(void)
{
    return 11;
}
