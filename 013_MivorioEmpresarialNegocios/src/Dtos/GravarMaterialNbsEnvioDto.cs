/*
 * Data sent to save one NBS material: its code, NBS number as text, description, audit dates and
 * user codes, chapter and two rates. An unset DateTime field reads as DateTime.MinValue.
 */
using System;

namespace Mivorio.Empresarial.Negocios.Dtos;

public class GravarMaterialNbsEnvioDto
{
    public int Codigo { get; set; }
    public string NumeroNbs { get; set; }
    public string DescricaoNbs { get; set; }
    public DateTime DataCadastro { get; set; }
    public DateTime DataAtualizacao { get; set; }
    public int CodigoUsuarioCadastro { get; set; }
    public int CodigoUsuarioAtualizou { get; set; }
    public int CodigoCapitulo { get; set; }
    public string DescricaoAliquota { get; set; }
    public decimal AliquotaTributosNotaFiscal { get; set; }
    public decimal AliquotaTributosNotaFiscalImportacao { get; set; }
}
