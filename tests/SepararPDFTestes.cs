/*
 * Runs the SepararPDF program's entry point in-process and checks that it writes each page of a
 * PDF to its own numbered file, and that failures return specific exit codes.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

public class SepararPDFTestes
{
    private static int Executar(params string[] args)
    {
        // Wrapping args in an object array passes it as Main's single string[] parameter; the int
        // cast expects Main to return int.
        return (int)Assembly.Load("SepararPDF").EntryPoint.Invoke(null, new object[] { args });
    }

    [Fact]
    public void SeparaCadaPaginaEmUmArquivo()
    {
        string pasta = Directory.CreateTempSubdirectory().FullName;
        string arquivoPdf = Path.Combine(pasta, "entrada.pdf");
        using (PdfDocument entrada = new PdfDocument())
        {
            // Distinct widths let the loop below match each output file to its source page: 300 +
            // 100 * index.
            entrada.AddPage().Width = XUnit.FromPoint(300);
            entrada.AddPage().Width = XUnit.FromPoint(400);
            entrada.Save(arquivoPdf);
        }

        string pastaDestino = Path.Combine(pasta, "nova");
        Assert.Equal(0, Executar(arquivoPdf, pastaDestino, "a/b"));

        string[] nomes = Directory.GetFiles(pastaDestino).Select(Path.GetFileName).Order().ToArray();
        // The expected names show the slash in the third argument turned into an underscore, with
        // page numbers padded to two digits.
        Assert.Equal(new[] { "a_b-Pagina-01.pdf", "a_b-Pagina-02.pdf" }, nomes);
        for (int index = 0; index < nomes.Length; index++)
        {
            using (PdfDocument saida = PdfReader.Open(Path.Combine(pastaDestino, nomes[index]), PdfDocumentOpenMode.Import))
            {
                Assert.Equal(1, saida.PageCount);
                Assert.Equal(300 + 100 * index, saida.Pages[0].Width.Point);
            }
        }
    }

    [Fact]
    public void ErrosDevolvemSeusCodigos()
    {
        string pasta = Directory.CreateTempSubdirectory().FullName;
        string naoPdf = Path.Combine(pasta, "texto.pdf");
        File.WriteAllText(naoPdf, "nao e PDF");

        // The same unreadable file expects code 1 with two arguments but 10 with a third.
        Assert.Equal(1, Executar(naoPdf, pasta));
        Assert.Equal(2, Executar(Path.Combine(pasta, "falta.pdf"), pasta, "p"));
        Assert.Equal(10, Executar(naoPdf, pasta, "p"));
    }
}
