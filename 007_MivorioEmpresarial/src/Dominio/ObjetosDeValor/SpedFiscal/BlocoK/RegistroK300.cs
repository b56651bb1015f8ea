using System;

namespace Mivorio.Empresarial.Dominio.ObjetosDeValor.SpedFiscal.BlocoK
{
    /// <summary>
    /// Registro K300 (Mivorio) Cabeçalho do movimento
    /// Bloco K
    /// </summary>
    public class RegistroK300
    {
        /// <summary>
        /// Nome do registro
        /// </summary>
        public string NomeRegistro
        {
            get { return "K300"; }
        }

        /// <summary>
        /// Data da emissão de cada registro K300
        /// </summary>
        public DateTime DataEntrada { get; set; }

        /// <summary>
        /// Código da Entrada
        /// </summary>
        public int CodigoEntrada { get; set; }
    }
}
