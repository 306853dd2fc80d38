// ordered by verbosity: Console skips a message whose level is above the current one
public enum ConsoleLogLevel {
	Critical,
	Error,
	Warning,
	Message,
	Debug
}
