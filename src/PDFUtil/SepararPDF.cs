/*
 * Splits a PDF into one single-page PDF per page: Main checks its three arguments, cleans the
 * prefix with LimparNomeArquivo, opens the source for import and saves each page to its own file,
 * returning exit code 0, 1, 2, 3 or 10.
 */
using System;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

internal static class SepararPDF
{
    private static int Main(string[] args)
    {
        if (args.Length != 3)
        {
            Console.Error.WriteLine("Uso: SepararPDF.exe arquivo.pdf pasta_destino prefixo");
            return 1;
        }

        string arquivoPdf = Path.GetFullPath(args[0]);
        string pastaDestino = Path.GetFullPath(args[1]);
        // The prefix becomes part of every output file name.
        string prefixo = LimparNomeArquivo(args[2]);

        if (!File.Exists(arquivoPdf))
        {
            Console.Error.WriteLine("PDF original nao encontrado: " + arquivoPdf);
            return 2;
        }

        try
        {
            Directory.CreateDirectory(pastaDestino);

            // Import mode is what allows its pages to be added to a new document.
            using (PdfDocument entrada = PdfReader.Open(arquivoPdf, PdfDocumentOpenMode.Import))
            {
                if (entrada.PageCount == 0)
                {
                    // The destination folder already exists by this point, but no files are
                    // written.
                    return 3;
                }

                for (int index = 0; index < entrada.PageCount; index++)
                {
                    // For prefix "Doc" and index 0, the name is "Doc-Pagina-01.pdf".
                    string arquivoSaida = Path.Combine(
                        pastaDestino,
                        prefixo + "-Pagina-" + (index + 1).ToString("00") + ".pdf");

                    using (PdfDocument saida = new PdfDocument())
                    {
                        saida.AddPage(entrada.Pages[index]);
                        saida.Save(arquivoSaida);
                    }
                }
            }

            return 0;
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine(ex.ToString());
            return 10;
        }
    }

    private static string LimparNomeArquivo(string valor)
    {
        // Each character that is invalid in a file name becomes '_', so "a/b" turns into "a_b".
        foreach (char invalido in Path.GetInvalidFileNameChars())
        {
            valor = valor.Replace(invalido, '_');
        }

        return valor;
    }
}
