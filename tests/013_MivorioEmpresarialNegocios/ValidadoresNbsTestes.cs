/*
 * Each test builds a DTO, runs its validator and inspects the resulting error list. A valid record
 * must pass, and each broken field must yield exactly one error carrying the expected property
 * name, error code or message text. NbsValido returns a fresh valid MaterialNbsDto on every call,
 * so edits made in one test never reach another.
 */
using System;
using System.Linq;
using Mivorio.Empresarial.Negocios.Dtos;
using Mivorio.Empresarial.Negocios.Dtos.Validators;
using Xunit;

namespace Mivorio.Empresarial.Tests.Negocios
{
    public class ValidadoresNbsTestes
    {
        private static MaterialNbsDto NbsValido() => new MaterialNbsDto { NumeroNbs = "101011100", DescricaoNbs = "Serviços de construção" };

        [Fact]
        public void CadastroNbsValidoPassaENumeroNaoNumericoFalhaNoCampoNumeroNbs()
        {
            Assert.True(new MaterialNbsDtoValidator().Validate(NbsValido()).IsValid);

            var dto = NbsValido();
            dto.NumeroNbs = "abc";
            // Assert.Single fails if more than one error comes back, so a non-numeric number must
            // trip only the rule on NumeroNbs.
            var erro = Assert.Single(new MaterialNbsDtoValidator().Validate(dto).Errors);

            Assert.Equal(nameof(MaterialNbsDto.NumeroNbs), erro.PropertyName);
            Assert.Equal("txt_Nbs", erro.ErrorCode);
        }

        [Fact]
        public void DescricaoNbsNulaOuAcimaDe1500CaracteresFalhaComOTamanhoInformado()
        {
            var dto = NbsValido();
            dto.DescricaoNbs = null;
            var erro = Assert.Single(new MaterialNbsDtoValidator().Validate(dto).Errors);
            Assert.Equal("txt_DescricaoNbs", erro.ErrorCode);
            // A null description is not rejected as null. It is measured as length 0, and that
            // length ends the message.
            Assert.EndsWith("Você informou: 0!", erro.ErrorMessage);

            // The same dto is reused: 1501 is one character over the limit, and the null-case
            // error is gone, so only the length error remains.
            dto.DescricaoNbs = new string('a', 1501);
            erro = Assert.Single(new MaterialNbsDtoValidator().Validate(dto).Errors);
            Assert.Contains("no máximo 1500", erro.ErrorMessage);
        }

        [Fact]
        public void GravarNbsSemDescricaoFalhaNaDescricao()
        {
            var dto = new GravarMaterialNbsEnvioDto { NumeroNbs = "101011100", DescricaoNbs = "Serviços de construção" };
            Assert.True(new GravarMaterialNbsEnvioDtoValidator().Validate(dto).IsValid);

            dto.DescricaoNbs = null;
            var erro = Assert.Single(new GravarMaterialNbsEnvioDtoValidator().Validate(dto).Errors);
            Assert.Equal("txt_DescricaoNbs", erro.ErrorCode);
        }

        [Fact]
        public void NbsPorEstadoSemDatasNemNumeroApontaCadaCampo()
        {
            var dto = new GravarMaterialNbsEstadoEnvioDto { CodigoMaterialNbs = 1, NumeroMaterialNbs = " ", CodigoEmpresa = 1, CodigoFilial = 1, CodigoEstado = 42 };

            var campos = new GravarMaterialNbsEstadoEnvioDtoValidator().Validate(dto).Errors.Select(e => e.PropertyName).ToList();

            // The sequence comparison also checks order. The single-space NumeroMaterialNbs counts
            // as blank and is reported under the name NumeroNbs, ahead of the two missing dates.
            Assert.Equal(new[] { "NumeroNbs", "DataInicio", "DataFim" }, campos);
        }
    }
}
