/* Stand-in for jpeg64.dll, the program's 64-bit JPEG writer, encoding through libjpeg.
 * SaveAsJpeg64 writes height rows, top down, row bytes apart, as a baseline JPEG at quality:
 * 8-bit gray samples when gray is set, otherwise 24-bit pixels in B, G, R order.
 * The file name arrives as UTF-16. Returns nonzero when the file is written, 0 when not. */
#include <stdio.h>
#include <stdint.h>
#include <setjmp.h>
#include <iconv.h>
#include <jpeglib.h>

struct error_mgr {
	struct jpeg_error_mgr pub;
	jmp_buf jump;
};

static void error_exit(j_common_ptr cinfo)
{
	longjmp(((struct error_mgr *)cinfo->err)->jump, 1);
}

static int utf16_to_utf8(const uint16_t *src, char *dst, size_t size)
{
	size_t len = 0;
	while (src[len])
		len++;
	iconv_t cd = iconv_open("UTF-8", "UTF-16LE");
	if (cd == (iconv_t)-1)
		return 0;
	char *in = (char *)src;
	size_t inleft = len * 2, outleft = size - 1;
	size_t r = iconv(cd, &in, &inleft, &dst, &outleft);
	iconv_close(cd);
	*dst = '\0';
	return r != (size_t)-1;
}

int SaveAsJpeg64(const uint16_t *filename, int quality, int gray, int row, int width, int height,
	unsigned char *buf)
{
	char path[4096];
	if (!utf16_to_utf8(filename, path, sizeof(path)))
		return 0;
	FILE *fp = fopen(path, "wb");
	if (!fp)
		return 0;

	struct jpeg_compress_struct cinfo;
	struct error_mgr jerr;
	cinfo.err = jpeg_std_error(&jerr.pub);
	jerr.pub.error_exit = error_exit;
	if (setjmp(jerr.jump)) {
		jpeg_destroy_compress(&cinfo);
		fclose(fp);
		remove(path);
		return 0;
	}
	jpeg_create_compress(&cinfo);
	jpeg_stdio_dest(&cinfo, fp);
	cinfo.image_width = width;
	cinfo.image_height = height;
	cinfo.input_components = gray ? 1 : 3;
	cinfo.in_color_space = gray ? JCS_GRAYSCALE : JCS_EXT_BGR;
	jpeg_set_defaults(&cinfo);
	jpeg_set_quality(&cinfo, quality, TRUE);
	jpeg_start_compress(&cinfo, TRUE);
	while (cinfo.next_scanline < cinfo.image_height) {
		JSAMPROW line = buf + (size_t)cinfo.next_scanline * row;
		jpeg_write_scanlines(&cinfo, &line, 1);
	}
	jpeg_finish_compress(&cinfo);
	jpeg_destroy_compress(&cinfo);
	return fclose(fp) == 0;
}
