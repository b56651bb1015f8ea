using System;

namespace Mivorio.Empresarial.Entities.Faturamento.Outras_Notas
{
    /// <summary>
    /// Dados da DI utilizado na Importação dos XMls da Nota Fiscal.
    /// </summary>
    public class DadosDiNotasEmitidas
    {
        /// <summary>
        /// Codigo do Documento da DI
        /// </summary>
        public string DocumentoDI { get; set; }

        /// <summary>
        /// Data do Registro da DI
        /// </summary>
        public DateTime DataRegistroDI { get; set; }

        /// <summary>
        /// Codigo de controle da adição
        /// </summary>

        public int Adicao { get; set; }

        /// <summary>
        /// Data de vencimento da DI.
        /// </summary>
        public DateTime DataVencimento { get; set; }
    }
}
