/* libsimple2.so: its own answer, so that a caller can tell which library answered. */
int SampleFunction2(void)
{
    return 22;
}
