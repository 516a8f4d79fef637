namespace Brarovo.Front.Api.SoltaRel.Wrapper.PAGAMENTOLib;
