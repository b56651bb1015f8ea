/*
 * Record of an NBS code with its description, chapter and rate description, creation and update
 * dates and users, and the tax rates applied on invoices and on import invoices.
 */
using System;

namespace Mivorio.Empresarial.Negocios.Dtos
{
    public class MaterialNbsDto
    {
        public int? Codigo { get; set; }
        public string NumeroNbs { get; set; }
        public string DescricaoNbs { get; set; }
        public DateTime DataCadastro { get; set; }
        public DateTime DataAtualizacao { get; set; }
        public int CodigoUsuarioCadastro { get; set; }
        public int CodigoUsuarioAtualizou { get; set; }
        public int? CodigoCapitulo { get; set; }
        public string DescricaoAliquota { get; set; }
        public decimal AliquotaTributosNotaFiscal { get; set; }
        public decimal AliquotaTributosNotaFiscalImportacao { get; set; }
    }
}
