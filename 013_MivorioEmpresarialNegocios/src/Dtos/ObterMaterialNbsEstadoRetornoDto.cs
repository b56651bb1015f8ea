/*
 * Result shape for reading an NBS rate record. It repeats the saved fields and adds the names of
 * the company, branch and state. CodigoEstado, DataInicio and DataFim are nullable here, unlike in
 * GravarMaterialNbsEstadoEnvioDto, so readers must handle a missing state or date.
 */
using System;

namespace Mivorio.Empresarial.Negocios.Dtos;

public class ObterMaterialNbsEstadoRetornoDto
{
    public long Id { get; set; }
    public int CodigoEmpresa { get; set; }
    public string NomeEmpresa { get; set; }
    public int CodigoFilial { get; set; }
    public string NomeFilial { get; set; }
    public int CodigoNbs { get; set; }
    public string NumeroNbs { get; set; }
    public int? CodigoEstado { get; set; }
    public string NomeEstado { get; set; }
    public decimal AliquotaNacionalFederal { get; set; }
    public decimal AliquotaImportadosFederal { get; set; }
    public decimal AliquotaEstadual { get; set; }
    public decimal AliquotaMunicipal { get; set; }
    public DateTime? DataInicio { get; set; }
    public DateTime? DataFim { get; set; }
    public string Chave { get; set; }
    public string Versao { get; set; }
    public string Fonte { get; set; }
    public int NumeroExportacao { get; set; }
}
