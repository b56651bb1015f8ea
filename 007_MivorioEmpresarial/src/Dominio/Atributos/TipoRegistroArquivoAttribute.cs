/*
 * Class-level attribute holding a start position, a length and an identifier string, all set once
 * through the constructor and read-only afterwards.
 */
using System;

namespace Mivorio.Empresarial.Dominio.Atributos
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TipoRegistroArquivoAttribute : Attribute
    {
        public TipoRegistroArquivoAttribute(int inicio, int tamanho, string valor)
        {
            this.PosicaoInicial = inicio;
            this.Tamanho = tamanho;
            this.Identificador = valor;
        }

        public int PosicaoInicial { get; private set; }
        public int Tamanho { get; private set; }
        public string Identificador { get; private set; }
    }
}
