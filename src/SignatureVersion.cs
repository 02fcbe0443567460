// SignatureVersion is the signing version enum s3browser_win32.Sig under the name the callers use.
global using SignatureVersion = s3browser_win32.Sig;
