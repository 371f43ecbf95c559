/* Stand-in for the service manager part of Windows' advapi32.dll, which these machines lack.
 * Built with gcc into libadvapi32.so, which Mono loads for DllImport("advapi32.dll") in
 * src/ServiceCtrl.cs. It exports the functions ServiceCtrl declares, under the ANSI names Mono
 * looks up for CharSet.Auto. It runs no program: a service is a record of its state and
 * configuration, kept as the file "service" in the service's key of Mono's registry store
 * ($MONO_REGISTRY_PATH, else /etc/mono/registry), beside the values.xml that holds ImagePath and
 * Start as the Windows service manager writes them. The record's lines: state, type and start type;
 * binary path; load order group; then one dependency a line. Failures set the Windows error code
 * in errno, which Mono hands on as the last error. */
#define _GNU_SOURCE
#include <ctype.h>
#include <errno.h>
#include <ftw.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

#define ERROR_INVALID_SERVICE_CONTROL 1052
#define ERROR_SERVICE_ALREADY_RUNNING 1056
#define ERROR_SERVICE_DOES_NOT_EXIST 1060
#define ERROR_SERVICE_NOT_ACTIVE 1062
#define ERROR_SERVICE_DEPENDENCY_FAIL 1068
#define ERROR_SERVICE_EXISTS 1073
#define SERVICE_STOPPED 1
#define SERVICE_RUNNING 4
#define SERVICE_CONTROL_STOP 1

typedef struct { unsigned int type, state, accepted, exitCode, specificExitCode, checkPoint, waitHint; } SERVICE_STATUS;
//A handle holds the service's name; the service manager's own handle holds an empty one
typedef struct { char name[256]; } Handle;
typedef struct { unsigned int state, type, start; char path[1024], group[256], dependencies[1024]; } Service;

//The service's registry key folder: <store>/LocalMachine/system/currentcontrolset/services/<name>, lowercased as Mono names keys
static void keyFolder(char *out, size_t size, const char *name)
	{
	const char *store = getenv("MONO_REGISTRY_PATH");
	int length = snprintf(out, size, "%s/LocalMachine/system/currentcontrolset/services/", store ? store : "/etc/mono/registry");
	for(; *name && length < (int)size - 1; name++) out[length++] = tolower((unsigned char)*name);
	out[length] = '\0';
	}

static FILE *openRecord(const char *name, const char *mode)
	{
	char path[2048];
	keyFolder(path, sizeof(path) - 8, name);
	strcat(path, "/service");
	return fopen(path, mode);
	}

static int load(const char *name, Service *service)
	{
	FILE *file = openRecord(name, "r");
	if(!file) return 0;
	memset(service, 0, sizeof(*service));
	char line[1024];
	if(fgets(line, sizeof(line), file) && sscanf(line, "%u %u %u", &service->state, &service->type, &service->start) == 3 && fgets(service->path, sizeof(service->path), file) && fgets(service->group, sizeof(service->group), file))
		{
		service->path[strcspn(service->path, "\n")] = '\0';
		service->group[strcspn(service->group, "\n")] = '\0';
		while(fgets(line, sizeof(line), file)) strncat(service->dependencies, line, sizeof(service->dependencies) - strlen(service->dependencies) - 1);
		}
	fclose(file);
	return 1;
	}

static int save(const char *name, const Service *service)
	{
	FILE *file = openRecord(name, "w");
	if(!file) return 0;
	fprintf(file, "%u %u %u\n%s\n%s\n%s", service->state, service->type, service->start, service->path, service->group, service->dependencies);
	return fclose(file) == 0;
	}

static void writeEscaped(FILE *file, const char *text)
	{
	for(; *text; text++)
		{
		if(*text == '&') fputs("&amp;", file);
		else if(*text == '<') fputs("&lt;", file);
		else if(*text == '>') fputs("&gt;", file);
		else fputc(*text, file);
		}
	}

static int removeEntry(const char *path, const struct stat *info, int flag, struct FTW *ftw)
	{
	return remove(path);
	}

static int fail(int code)
	{
	errno = code;
	return 0;
	}

static Handle *failed(int code)
	{
	errno = code;
	return NULL;
	}

static Handle *newHandle(const char *name)
	{
	Handle *handle = calloc(1, sizeof(Handle));
	strncpy(handle->name, name, sizeof(handle->name) - 1);
	return handle;
	}

Handle *OpenSCManagerA(const char *machine, const char *database, unsigned int access)
	{
	return newHandle("");
	}

Handle *OpenServiceA(Handle *manager, const char *name, unsigned int access)
	{
	Service service;
	if(!load(name, &service)) return failed(ERROR_SERVICE_DOES_NOT_EXIST);
	return newHandle(name);
	}

Handle *CreateServiceA(Handle *manager, const char *name, const char *displayName, unsigned int access, unsigned int type, unsigned int start, unsigned int errorControl, const char *path, const char *group, unsigned int *tagId, const char *dependencies, const char *startName, const char *password)
	{
	Service service = { SERVICE_STOPPED, type, start };
	if(load(name, &service)) return failed(ERROR_SERVICE_EXISTS);
	snprintf(service.path, sizeof(service.path), "%s", path);
	snprintf(service.group, sizeof(service.group), "%s", group ? group : "");
	//The dependencies are a list of names, each ended by a null character, the list by another
	for(const char *dependency = dependencies; dependency && *dependency; dependency += strlen(dependency) + 1)
		snprintf(service.dependencies + strlen(service.dependencies), sizeof(service.dependencies) - strlen(service.dependencies), "%s\n", dependency);
	
	//Create the key folder, then the registry values and the record
	char folder[2048];
	keyFolder(folder, sizeof(folder) - 16, name);
	for(char *slash = strchr(folder + 1, '/'); slash; slash = strchr(slash + 1, '/'))
		{
		*slash = '\0';
		mkdir(folder, 0755);
		*slash = '/';
		}
	mkdir(folder, 0755);
	strcat(folder, "/values.xml");
	FILE *values = fopen(folder, "w");
	if(!values) return failed(errno);
	fputs("<values>\n<value name=\"ImagePath\" type=\"string\">", values);
	writeEscaped(values, path);
	fprintf(values, "</value>\n<value name=\"Start\" type=\"int\">%u</value>\n</values>\n", start);
	if(fclose(values) != 0 || !save(name, &service)) return failed(errno);
	return newHandle(name);
	}

int StartServiceA(Handle *handle, unsigned int argc, const char **argv)
	{
	Service service, dependency;
	if(!load(handle->name, &service)) return fail(ERROR_SERVICE_DOES_NOT_EXIST);
	if(service.state == SERVICE_RUNNING) return fail(ERROR_SERVICE_ALREADY_RUNNING);
	//Every dependency must be a service that runs
	char list[sizeof(service.dependencies)];
	strcpy(list, service.dependencies);
	for(char *name = strtok(list, "\n"); name; name = strtok(NULL, "\n"))
		if(!load(name, &dependency) || dependency.state != SERVICE_RUNNING) return fail(ERROR_SERVICE_DEPENDENCY_FAIL);
	service.state = SERVICE_RUNNING;
	return save(handle->name, &service) ? 1 : fail(errno);
	}

int QueryServiceStatus(Handle *handle, SERVICE_STATUS *status)
	{
	Service service;
	if(!load(handle->name, &service)) return fail(ERROR_SERVICE_DOES_NOT_EXIST);
	memset(status, 0, sizeof(*status));
	status->type = service.type;
	status->state = service.state;
	return 1;
	}

int ControlService(Handle *handle, unsigned int control, SERVICE_STATUS *status)
	{
	Service service;
	if(control != SERVICE_CONTROL_STOP) return fail(ERROR_INVALID_SERVICE_CONTROL);
	if(!load(handle->name, &service)) return fail(ERROR_SERVICE_DOES_NOT_EXIST);
	if(service.state != SERVICE_RUNNING) return fail(ERROR_SERVICE_NOT_ACTIVE);
	service.state = SERVICE_STOPPED;
	if(!save(handle->name, &service)) return fail(errno);
	return QueryServiceStatus(handle, status);
	}

int DeleteService(Handle *handle)
	{
	Service service;
	if(!load(handle->name, &service)) return fail(ERROR_SERVICE_DOES_NOT_EXIST);
	char folder[2048];
	keyFolder(folder, sizeof(folder), handle->name);
	return nftw(folder, removeEntry, 8, FTW_DEPTH | FTW_PHYS) == 0 ? 1 : fail(errno);
	}

int CloseServiceHandle(Handle *handle)
	{
	free(handle);
	return 1;
	}
