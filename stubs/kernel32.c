/* Stand-in for GetShortPathName of Windows' kernel32.dll, which these machines lack. Mono maps
 * kernel32.dll into the process itself, so stubs/run builds this into libkernel32.so and loads it
 * with LD_PRELOAD; Mono finds it under the ANSI name it looks up for CharSet.Auto. For an existing
 * path it writes the short form: each part that is not already a plain 8.3 name becomes its first
 * six letters and digits in capitals, then ~1, with its extension cut to three capitals. */
#define _GNU_SOURCE
#include <ctype.h>
#include <errno.h>
#include <string.h>
#include <sys/stat.h>

#define ERROR_FILE_NOT_FOUND 2

//Up to eight letters, digits, '_' or '-', then a dot and up to three of them
static int isPlain(const char *part, size_t length)
	{
	size_t base = 0, extension = 0, dots = 0;
	for(size_t i = 0; i < length; i++)
		{
		if(part[i] == '.') dots++;
		else if(!isalnum((unsigned char)part[i]) && part[i] != '_' && part[i] != '-') return 0;
		else if(dots) extension++;
		else base++;
		}
	return base >= 1 && base <= 8 && dots <= 1 && extension <= 3 && (dots == 0 || extension > 0);
	}

//Append the short form of one part of the path
static size_t shorten(const char *part, size_t length, char *out)
	{
	if(length == 0 || isPlain(part, length))
		{
		memcpy(out, part, length);
		return length;
		}
	const char *dot = memrchr(part, '.', length);
	if(dot == part) dot = NULL;
	size_t written = 0;
	for(const char *c = part; c < (dot ? dot : part + length) && written < 6; c++)
		if(isalnum((unsigned char)*c)) out[written++] = toupper((unsigned char)*c);
	out[written++] = '~';
	out[written++] = '1';
	if(dot)
		{
		out[written++] = '.';
		for(const char *c = dot + 1, *end = dot + 4; c < part + length && c < end; c++) out[written++] = toupper((unsigned char)*c);
		}
	return written;
	}

unsigned int GetShortPathNameA(const char *longPath, char *shortPath, unsigned int size)
	{
	struct stat info;
	if(stat(longPath, &info) != 0)
		{
		errno = ERROR_FILE_NOT_FOUND;
		return 0;
		}
	char result[8192];
	size_t length = 0;
	for(const char *part = longPath; *part; )
		{
		size_t partLength = strcspn(part, "/\\");
		length += shorten(part, partLength, result + length);
		part += partLength;
		if(*part) result[length++] = *part++;
		}
	result[length] = '\0';
	//Too small a buffer gets the size needed, with the terminating null
	if(length + 1 > size) return length + 1;
	memcpy(shortPath, result, length + 1);
	return length;
	}
