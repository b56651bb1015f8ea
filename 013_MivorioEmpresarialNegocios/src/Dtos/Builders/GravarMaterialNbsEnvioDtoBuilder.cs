/*
 * Fluent builder that fills a GravarMaterialNbsEnvioDto one property at a time. The constructor
 * either takes over a caller's instance or creates an empty one. Each Set method writes one
 * property and returns the same builder, so calls can be chained. Build hands back that same
 * instance.
 */
using System;

namespace Mivorio.Empresarial.Negocios.Dtos.Builders;

public class GravarMaterialNbsEnvioDtoBuilder
{
    /// <summary>
    /// This is the single object that every setter writes into. Being readonly only fixes the
    /// reference, so its properties can still be changed through the builder and by whoever holds
    /// the result of Build.
    /// </summary>
    private readonly GravarMaterialNbsEnvioDto _dto;

    /// <summary>
    /// A DTO passed in is edited in place, so the caller's object sees every later Set call. This
    /// lets the builder patch an existing record instead of copying it.
    /// </summary>
    public GravarMaterialNbsEnvioDtoBuilder(GravarMaterialNbsEnvioDto dto = null)
    {
        _dto = dto ?? new GravarMaterialNbsEnvioDto();
    }

    /// <summary>
    /// Returns the shared instance, not a copy, so a setter called after Build still changes the
    /// object already returned.
    /// </summary>
    public GravarMaterialNbsEnvioDto Build()
    {
        return _dto;
    }

    public GravarMaterialNbsEnvioDtoBuilder SetCodigo(int Codigo)
    {
        _dto.Codigo = Codigo;
        return this;
    }

    public GravarMaterialNbsEnvioDtoBuilder SetNumeroNbs(string numeroNbs)
    {
        _dto.NumeroNbs = numeroNbs;
        return this;
    }

    public GravarMaterialNbsEnvioDtoBuilder SetDescricaoNbs(string descricaoNbs)
    {
        _dto.DescricaoNbs = descricaoNbs;
        return this;
    }

    public GravarMaterialNbsEnvioDtoBuilder SetDataCadastro(DateTime dataCadastro)
    {
        _dto.DataCadastro = dataCadastro;
        return this;
    }

    public GravarMaterialNbsEnvioDtoBuilder SetDataAtualizacao(DateTime dataAtualizacao)
    {
        _dto.DataAtualizacao = dataAtualizacao;
        return this;
    }

    public GravarMaterialNbsEnvioDtoBuilder SetCodigoUsuarioCadastro(int codigoUsuarioCadastro)
    {
        _dto.CodigoUsuarioCadastro = codigoUsuarioCadastro;
        return this;
    }

    public GravarMaterialNbsEnvioDtoBuilder SetCodigoUsuarioAtualizou(int codigoUsuarioAtualizou)
    {
        _dto.CodigoUsuarioAtualizou = codigoUsuarioAtualizou;
        return this;
    }

    public GravarMaterialNbsEnvioDtoBuilder SetCodigoCapitulo(int codigoCapitulo)
    {
        _dto.CodigoCapitulo = codigoCapitulo;
        return this;
    }

    public GravarMaterialNbsEnvioDtoBuilder SetDescricaoAliquota(string descricaoAliquota)
    {
        _dto.DescricaoAliquota = descricaoAliquota;
        return this;
    }

    public GravarMaterialNbsEnvioDtoBuilder SetAliquotaTributosNotaFiscal(decimal aliquotaTributosNotaFiscal)
    {
        _dto.AliquotaTributosNotaFiscal = aliquotaTributosNotaFiscal;
        return this;
    }

    public GravarMaterialNbsEnvioDtoBuilder SetAliquotaTributosNotaFiscalImportacao(decimal aliquotaTributosNotaFiscalImportacao)
    {
        _dto.AliquotaTributosNotaFiscalImportacao = aliquotaTributosNotaFiscalImportacao;
        return this;
    }
}
