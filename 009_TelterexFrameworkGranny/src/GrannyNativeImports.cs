// The proxy calls the SDK's C functions unqualified, as C++/CLI code does.
global using static GrannyNative;
