/*
 * Stands in for the pen scanner's Windows DLLs, GetBarCode.dll (GetNote, ListFiles,
 * DeleteFileFomPen) and ComMngr.dll (ComMngr_CommSettings), which talk to the pen over a serial
 * port and which no registry serves: the entry points that peltaLia's ScannerInterface calls,
 * with its return codes, serving notes from a folder that stands for the pen's memory.
 *
 * The pen's memory: $ELNEDOR_DATA/pen (by default /tmp/elnedor/pen). A pen connected to COM port
 * N is the folder COM<N> there; the notes of its folder "notes" are the files
 * COM<N>/notes/<note>.txt. A port with no such folder is a port where no pen answers.
 *
 *   ComMngr_CommSettings(port, baud, ir)  opens the port for the calls that follow (1, or 2 when no
 *                                         pen answers there)
 *   ListFiles(folder)                     writes ListFiles.txt beside the program, one bare note
 *                                         name a line: 1; 1204 when the folder holds no note;
 *                                         2 when no pen answers on the port
 *   GetNote(note, port, baud)             copies the note to <note>.txt beside the program: 1;
 *                                         4 no such note, 2 no pen, 6 the copy failed
 *   DeleteFileFomPen(folder, note)        deletes the note from the pen: 1; 4 no such note, 2 no pen
 *
 * "Beside the program" is the folder this library was loaded from, which is where the program's
 * exe sits (Mono loads it from there). The same file is built twice, as libGetBarCode.so and
 * libComMngr.so (Mono's names for GetBarCode.dll and ComMngr.dll); the port that
 * ComMngr_CommSettings opens is kept in the process's environment (ELNEDOR_PEN_PORT), so that
 * the other library sees it.
 *
 *   gcc -shared -fPIC -O2 -o bin/libGetBarCode.so pen.c && cp bin/libGetBarCode.so bin/libComMngr.so
 * (peltaLia/peltaLia.csproj runs it on every build that finds pen.c newer, and copies both
 * beside the exe and beside whatever references that project, e.g. the tests).
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <limits.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

/* ScannerInterface.COMPL_CODE, and ListFiles' "no files" */
enum { FAIL = 0, OK = 1, COMM_FAILURE = 2, NO_FOLDER = 3, NO_FILE = 4, GET_FAILURE = 5,
       SAVE_FAILURE = 6, INTERNAL_TRAP = 7, NO_FILES = 1204 };

#define PORT_VAR "ELNEDOR_PEN_PORT"

/* The pen on the port: its folder, or 0 when no pen answers there. */
static int pen_dir(int port, char *out, size_t size)
{
	const char *data = getenv("ELNEDOR_DATA");
	struct stat st;
	snprintf(out, size, "%s/pen/COM%d", data && *data ? data : "/tmp/elnedor", port);
	return port > 0 && stat(out, &st) == 0 && S_ISDIR(st.st_mode);
}

/* The port ComMngr_CommSettings opened, or -1. */
static int open_port(void)
{
	const char *port = getenv(PORT_VAR);
	return port ? atoi(port) : -1;
}

/* A file beside the program: in the folder this library was loaded from. */
static void beside_program(const char *name, const char *ext, char *out, size_t size)
{
	Dl_info info;
	char dir[PATH_MAX] = ".";
	if (dladdr((void *)beside_program, &info) && info.dli_fname) {
		const char *slash = strrchr(info.dli_fname, '/');
		if (slash)
			snprintf(dir, sizeof dir, "%.*s", (int)(slash - info.dli_fname), info.dli_fname);
	}
	snprintf(out, size, "%s/%s%s", dir, name, ext);
}

static int is_note(const struct dirent *e)
{
	size_t n = strlen(e->d_name);
	return n > 4 && strcmp(e->d_name + n - 4, ".txt") == 0;
}

short ComMngr_CommSettings(short port, int64_t baudrate, int ir_drv)
{
	char dir[PATH_MAX], value[16];
	snprintf(value, sizeof value, "%d", port);
	setenv(PORT_VAR, value, 1);
	return pen_dir(port, dir, sizeof dir) ? OK : COMM_FAILURE;
}

int ListFiles(const char *folderName)
{
	char dir[PATH_MAX], list[PATH_MAX];
	struct dirent **notes;
	int i, count;
	FILE *f;
	if (!pen_dir(open_port(), dir, sizeof dir))
		return COMM_FAILURE;
	strncat(dir, "/", sizeof dir - strlen(dir) - 1);
	strncat(dir, folderName, sizeof dir - strlen(dir) - 1);
	count = scandir(dir, &notes, is_note, alphasort);
	if (count <= 0)
		return NO_FILES;
	beside_program("ListFiles", ".txt", list, sizeof list);
	f = fopen(list, "w");
	for (i = 0; i < count; i++) {
		if (f)
			fprintf(f, "%.*s\n", (int)strlen(notes[i]->d_name) - 4, notes[i]->d_name);
		free(notes[i]);
	}
	free(notes);
	if (!f)
		return SAVE_FAILURE;
	fclose(f);
	return OK;
}

int GetNote(const char *pen_filename, short comm_port_no, int64_t baud_rate)
{
	char dir[PATH_MAX], path[PATH_MAX], copy[PATH_MAX], buf[8192];
	FILE *in, *out;
	size_t n;
	int code = OK;
	if (!pen_dir(comm_port_no, dir, sizeof dir))
		return COMM_FAILURE;
	snprintf(path, sizeof path, "%s/notes/%s.txt", dir, pen_filename);
	if (!(in = fopen(path, "rb")))
		return NO_FILE;
	beside_program(pen_filename, ".txt", copy, sizeof copy);
	if (!(out = fopen(copy, "wb"))) {
		fclose(in);
		return SAVE_FAILURE;
	}
	while ((n = fread(buf, 1, sizeof buf, in)) > 0)
		if (fwrite(buf, 1, n, out) != n)
			code = SAVE_FAILURE;
	fclose(in);
	if (fclose(out) != 0)
		code = SAVE_FAILURE;
	return code;
}

int DeleteFileFomPen(const char *folderName, const char *fileName)
{
	char dir[PATH_MAX], path[PATH_MAX];
	if (!pen_dir(open_port(), dir, sizeof dir))
		return COMM_FAILURE;
	snprintf(path, sizeof path, "%s/%s/%s.txt", dir, folderName, fileName);
	return remove(path) == 0 ? OK : NO_FILE;
}
