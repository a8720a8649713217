/* Stand-in for kernel32's SetDllDirectory, which Windows alone has. Mono keeps its own library
 * search, which this call cannot change, so it only answers TRUE as the real call does. */
int SetDllDirectory(const void *lpPathName) { (void)lpPathName; return 1; }
