/*
 * Fields of public company data to import, running from Cnpj at 1 to DataSituacaoCadastral at 27
 * with no gaps, and Nenhum at 0. DataSituacaoCadastral comes last instead of next to
 * SituacaoCadastral at 2.
 */
namespace Mivorio.Empresarial.Negocios.Faturamento.Enums;

public enum EImportarDadosPublicosPessoaJuridica
{
    Nenhum = 0,
    Cnpj = 1,
    SituacaoCadastral = 2,
    DataAbertura = 3,
    RazaoSocial = 4,
    NomeFantasia = 5,
    InscricaoEstadual = 6,
    DataInicioInscricao = 7,
    SituacaoInscricaoEstadual = 8,
    DataSituacaoInscricaoEstadual = 9,
    TipoEmpresa = 10,
    Uf = 11,
    Cidade = 12,
    Cep = 13,
    Logradouro = 14,
    Numero = 15,
    Complemento = 16,
    Bairro = 17,
    Email = 18,
    Telefone = 19,
    CnaePrincipal = 20,
    CnaeSecundario = 21,
    RegimeApuracaoIcms = 22,
    InformacaoDocumentoEletronico = 23,
    CodigoDescricaoNaturezaJuridica = 24,
    NaturezaJuridica = 25,
    EnteFederativoResponsavel = 26,
    DataSituacaoCadastral = 27
}
